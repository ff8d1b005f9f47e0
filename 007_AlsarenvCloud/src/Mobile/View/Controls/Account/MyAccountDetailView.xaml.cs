/*
 * A tabbed control that exposes a two-way bindable string, DisplayContent, and copies each new
 * value into its ItemName element whenever the property changes.
 */
namespace Alsaren.vCloud.Mobile.View.Controls.Account
{
   using Alsaren.vCloud.Mobile.View.Controls.Common;
   using Xamarin.Forms;
   using Xamarin.Forms.Xaml;
  /// <summary>
  /// 账户详情页面控件
  /// </summary>
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class MyAccountDetailView : TabbedView
  {
    /// <summary>
    /// 控件显示内容
    /// </summary>
    public static readonly BindableProperty DisplayContentProperty = BindableProperty.Create(
    "DisplayContent",
    typeof(string),
    typeof(MyAccountDetailView),
    string.Empty,
    BindingMode.TwoWay,
    null,
    OnDisplayContentPropertyChanged);

    /// <summary>
    /// 初始化MyAccountDetailView组件
    /// </summary>
    public MyAccountDetailView()
    {
      // This must run before any DisplayContent change, since the change callback writes into
      // ItemName, which is created here.
      this.InitializeComponent();
    }

    /// <summary>
    /// 文本框内容变更
    /// </summary>
    /// <param name="bindable">可绑定对象</param>
    /// <param name="oldvalue">变更前值</param>
    /// <param name="newvalue">变更后值</param>
    private static void OnDisplayContentPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
      MyAccountDetailView ctrl = bindable as MyAccountDetailView;
      // The callback is static, so it returns early for any bindable object that is not this
      // control type.
      if (ctrl == null)
      {
        return;
      }

      // A direct cast is used because the property is typed string; a null value stays null and is
      // passed on to ItemName.
      var content = (string)newvalue;
      ctrl.ItemName.Text = content;
    }

    /// <summary>
    /// 项目内容
    /// </summary>
    public string DisplayContent
    {
      // Reads and writes go through the bindable property store, so bindings and the change
      // callback see them.
      get { return (string)GetValue(DisplayContentProperty); }
      set { SetValue(DisplayContentProperty, value); }
    }
  }
}

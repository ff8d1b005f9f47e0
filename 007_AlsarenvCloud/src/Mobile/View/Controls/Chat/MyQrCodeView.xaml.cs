/*
 * A grid-based tappable area showing a QR code label and image, which reports taps either through
 * a bindable command or through a Click event. The constructor attaches one shared tap recognizer
 * to the grid and to both child elements, so a tap on any of them reaches OnTapped. OnTapped
 * ignores the tap while the control is disabled or when the click helper reports a repeated click.
 * Otherwise it runs Command if one is set, and raises Click if not.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Mobile.Utilities;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    /// <summary>
    /// 我的二维码区域
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyQrCodeView : Grid
    {
        #region ===== BindableProperty绑定属性

        /// <summary>
        /// 可绑定属性-点击命令（如果通知属性响应事件和此属性，只有此属性生效）
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(MyQrCodeView), null, BindingMode.OneWay);

        #endregion ===== BindableProperty绑定属性 =====
        /// <summary>
        /// 防止重复点击
        /// </summary>
        private readonly ClickHelper _clickHelper = new ClickHelper();

        /// <summary>
        /// 初始化我的二维码区域
        /// </summary>
        public MyQrCodeView()
        {
            this.InitializeComponent();
            // One recognizer instance is shared, so every tap source goes through the same handler
            // and the same repeat-click check.
            var tap = new TapGestureRecognizer();
            tap.Tapped += OnTapped;
            this.GestureRecognizers.Add(tap);
            this.QrCodeLabel.GestureRecognizers.Add(tap);
            this.QrCodeImage.GestureRecognizers.Add(tap);
        }

        #region ===== 属性 =====

        /// <summary>
        /// 点击命令
        /// </summary>
        public ICommand Command
        {
            get => (ICommand)this.GetValue(CommandProperty);
            set => this.SetValue(CommandProperty, value);
        }
        #endregion ===== 属性 =====

        #region ===== Event 控件响应事件 =====

        #region ----- 点击 -----

        /// <summary>
        /// 点击了选项
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// 点击了选项
        /// </summary>
        /// <param name="sender">点击对象</param>
        /// <param name="e">点击对象的默认EventArgs属性值</param>
        private void OnTapped(object sender, EventArgs e)
        {
            if (!this.IsEnabled) return;
            if (this._clickHelper.IsDoubleClick()) return;
            // Command takes precedence: when a command is bound, Click subscribers are not
            // notified for that tap.
            if (this.Command != null)
            {
                // Runs with a null parameter and without first checking CanExecute.
                this.Command.Execute(null);
            }
            else
            {
                this.Click?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion ----- 点击 -----

        #endregion ===== Event 控件响应事件 =====
    }
}

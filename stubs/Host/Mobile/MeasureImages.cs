// Stands in for the Android head's StreamImageRenderer (007_AlsarenvCloud/src/vCloud/Android/Renderers/Measures): its
// answer to the draw manager's SaveImage. While a measure display page shows (its StreamImage's view model not hidden),
// Save lays the shapes out on the frame's own size, draws them onto the frame and stores it as the record's local image
// (DrawShapesHelper.SaveImageToLocal), sets the page's SaveSuccess for 100 ms and lays the shapes out on the view again.
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;

namespace Stubs.Host.Mobile
{
    public static class MeasureImages
    {
        public static void Attach() => AppManager.Instance.GetManager<IDrawManager>().SaveImage += OnSaveImage;

        static void OnSaveImage(object sender, EventArgs e)
        {
            var app = Application.Current;
            var image = new[] { app?.MainPage }.Concat(app?.MainPage?.Navigation.ModalStack ?? Enumerable.Empty<Page>())
                .SelectMany(MobileStart.Descendants).OfType<StreamImage>()
                .FirstOrDefault(i => i.BindingContext is MeasureDisplayPageViewModel shown && !shown.IsHidden);
            if (image == null)
                return;
            var viewModel = (MeasureDisplayPageViewModel)image.BindingContext;
            var drawManager = (IDrawManager)sender;
            var drawShapesHelper = DrawShapesHelper.Instance;
            try
            {
                drawShapesHelper.IsSaveing = true;
                var record = viewModel.RecordViewModel.ExamRecord;
                int index = viewModel.PlayViewModel.PlayIndex;
                var channel = AppManager.Instance.GetManager<IDisplayChannelManager>().CurrentDisplayChannel;
                var frame = AlsarenImage.FromBytes(channel.GetImageData(index));
                drawManager.ReAssignImageRect(index, frame.Height, frame.Width);
                if (drawShapesHelper.SaveImageToLocal(frame.ImageData, frame.Width, frame.Height, record.ExamId, record.Id))
                {
                    Logger.WriteLineInfo("Save Image to local success");
                    viewModel.SaveSuccess = true;
                }
            }
            catch (Exception exc)
            {
                Logger.WriteLineError("Save Image Exception  " + exc);
            }
            finally
            {
                image.GetCanDrawStatus();
                drawShapesHelper.IsSaveing = false;
                Task.Run(async () =>
                {
                    await Task.Delay(100);
                    Device.BeginInvokeOnMainThread(() => viewModel.SaveSuccess = false);
                });
            }
        }
    }
}

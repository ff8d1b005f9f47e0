/*
 * Builds one guide step and loads its picture from an embedded PNG resource. The constructor
 * chooses the image name from the step type. When TranslateHelper.CurrentLanguage equals "Chinese"
 * it uses the plain name, and otherwise the same name with an "_E" suffix. LoadImageStream then
 * reads that resource into a byte array. The lookup goes through AppManager's IPlatformManager, so
 * that manager has to be registered before any StepItem is created.
 */
using System.IO;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Guide
{
    public class StepItem
    {
        public StepType StepType { get; set; }

        public byte[] Image { get; set; }

        public StepItem(StepType type)
        {
            // Only the exact string "Chinese" selects the plain images; any other language,
            // including an empty one, gets the "_E" variants.
            var isCN = TranslateHelper.CurrentLanguage == "Chinese";
            StepType = type;
            switch (type)
            {
                case StepType.StartGuide:
                    Image = isCN ? LoadImageStream("StartGuide") : LoadImageStream("StartGuide_E");
                    break;
                case StepType.AddTerminalGuide:
                    Image = isCN ? LoadImageStream("Entrance") : LoadImageStream("Entrance_E");
                    break;
                case StepType.SelectAddModeGuide:
                    Image = isCN ? LoadImageStream("SelectMode") : LoadImageStream("SelectMode_E");
                    break;
                case StepType.ScanQrGuide:
                    Image = isCN ? LoadImageStream("ScanQrCode") : LoadImageStream("ScanQrCode_E");
                    break;
                case StepType.InpuTerminalInfoGuide:
                    Image = isCN ? LoadImageStream("TerminalInfo") : LoadImageStream("TerminalInfo_E");
                    break;
                case StepType.FinishGuide:
                    Image = isCN ? LoadImageStream("FinishGuide") : LoadImageStream("FinishGuide_E");
                    break;
                // A step type not listed above leaves Image null rather than an empty array.
                default:
                    break;
            }
        }

        private byte[] LoadImageStream(string imageName)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var type = typeof(LoadImageHelper);

            var assemblyName = type.Assembly.GetName().Name;

            // For example, with a folder of "Images" the name becomes
            // "<assembly>.Images.StartGuide_E.png", where the assembly is the one declaring
            // LoadImageHelper.
            var resourceImageName = $"{assemblyName}.{platformManager.ImageResourceFolder}.{imageName}.png";
            var stream = type.Assembly.GetManifestResourceStream(resourceImageName);

            if (stream != null)
            {
                var bytes = new byte[stream.Length];
                stream.Read(bytes, 0, bytes.Length);
                stream.Seek(0, SeekOrigin.Begin);

                return bytes;
            }

            // A missing resource yields an empty array, so callers see zero bytes instead of an
            // exception.
            return new byte[0];
        }
    }
}

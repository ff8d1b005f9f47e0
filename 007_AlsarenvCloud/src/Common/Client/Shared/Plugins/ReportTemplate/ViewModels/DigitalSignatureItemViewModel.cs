/*
 * Wraps one digital signature image for display, carrying its id as Name, its image bytes and a
 * custom flag. Delete and Save pass the wrapped image to the report template manager.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.ViewModels
{
    public class DigitalSignatureItemViewModel : ViewModel
    {
        private readonly IReportTemplateManager _reportTemplateManager;

        private readonly DigitalSignatureImage _digitalSignatureImage;

        public bool IsCustom { get; set; }

        public string Name { get; private set; }

        public byte[] ImageBytes { get; set; }

        public DigitalSignatureItemViewModel(DigitalSignatureImage digitalSignatureImage, bool isCustom)
        {
            _reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            _digitalSignatureImage = digitalSignatureImage;
            // Name comes from the image's id, not from a separate display name.
            Name = digitalSignatureImage.Id;
            ImageBytes = _digitalSignatureImage.ImageBytes;
            IsCustom = isCustom;
        }

        /// <summary>
        /// This constructor sets no manager or image, so Delete and Save need an instance built by
        /// the image constructor.
        /// </summary>
        public DigitalSignatureItemViewModel(string name, bool isCustom) 
        {
            Name = name;
            IsCustom = isCustom;
        }

        public void Delete()
        {
            _reportTemplateManager.DeleteDigitalSignature(_digitalSignatureImage);
        }

        public void Save()
        {
            _reportTemplateManager.SaveDigitalSignature(_digitalSignatureImage);
        }
    }
}

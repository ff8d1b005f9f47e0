/*
 * Builds a report template with one paragraph, round-trips it through
 * ReportTemplateJsonSerializer, and checks that a tagged input element comes back with its tag and
 * gets the matching view model. A second test loads JSON with the IsCustom key removed.
 */
using System.Linq;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    public class ReportTemplateTests
    {
        [Fact]
        public void TemplateRoundTripsThroughJsonAndGetsItsViewModels()
        {
            var doc = new ReportTemplateDocument { Id = "t1", Name = "Abdomen", Author = "me" };
            var paragraph = new Paragraph(null);
            paragraph.AddElement(new StaticText(paragraph) { Text = "Findings:" });
            paragraph.AddElement(new InputText(paragraph) { Tag = ElementTag.DescriptionOfRemoteConsultationPatients });
            doc.AddBlock(paragraph);

            var serializer = new ReportTemplateJsonSerializer();
            var back = serializer.DeSerializeJson(serializer.GetSerializeJson(doc));

            Assert.Equal("Abdomen", back.Name);
            var elements = ((Paragraph)back.Blocks.Single()).Elements;
            Assert.Equal("Findings:", Assert.IsType<StaticText>(elements[0]).Text);
            Assert.Equal(ElementTag.DescriptionOfRemoteConsultationPatients, elements[1].Tag);

            var reportInfo = new ReportInfo { Template = back };
            var viewModel = new ParagraphViewModel((Paragraph)back.Blocks[0], reportInfo);
            // The InputText tagged DescriptionOfRemoteConsultationPatients must come out as
            // RemotePatientPresentationTextViewModel.
            Assert.IsType<RemotePatientPresentationTextViewModel>(viewModel.Elements[1]);
        }

        [Fact]
        public void TemplateSavedWithoutIsCustomStillLoads()
        {
            var serializer = new ReportTemplateJsonSerializer();
            var json = Newtonsoft.Json.Linq.JObject.Parse(serializer.GetSerializeJson(new ReportTemplateDocument { Id = "t2", Name = "Old" }));
            // Remove returns true only when the key was there, so this also proves the serializer
            // writes IsCustom.
            Assert.True(json.Remove("IsCustom"));
            // The ?. turns a null result into a failed equality instead of a
            // NullReferenceException.
            Assert.Equal("Old", serializer.DeSerializeJson(json.ToString())?.Name);
        }
    }
}

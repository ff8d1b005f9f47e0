/*
 * Picks a Xamarin.Forms data template for each list item by its view model type, falling back to
 * the course template.
 */
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Training
{
    class TrainingTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CourseItemTemplate { get; set; }
        public DataTemplate MyCourseItemTemplate { get; set; }
        public DataTemplate VideoItemTemplate { get; set; }
        /// <summary>
        /// Type checks run in order, so any other item, including null, gets CourseItemTemplate; a
        /// template property left unset returns null.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is OtherCourseViewModel otherCourseViewModel)
            {
                return MyCourseItemTemplate;
            }
            else if (item is VideoInfoViewModel)
            {
                return VideoItemTemplate;
            }
            else
                return CourseItemTemplate;
        }
    }
}

/*
 * Groups three CustomCommentViewModel instances into one view model. They are set once in the
 * constructor and exposed as read-only properties, with arguments, null included, stored as given.
 */
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure
{
    public class CommentGroupViewModel : ViewModel
    {
        public CustomCommentViewModel FirstComment { get; }
        public CustomCommentViewModel SecondComment { get; }
        public CustomCommentViewModel ThirdComment { get; }

        public CommentGroupViewModel(CustomCommentViewModel firstComment, CustomCommentViewModel secondComment,
            CustomCommentViewModel thirdComment)
        {
            this.FirstComment = firstComment;
            this.SecondComment = secondComment;
            this.ThirdComment = thirdComment;
        }
    }
}

/*
 * Groups three custom comment view models into one unit. The constructor stores each argument in a
 * get-only property, so the three references cannot be replaced after construction. Nothing here
 * checks them for null.
 */
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels.Measure
{
    public class CommentGroupViewModel : ViewModel
    {
        public CustomCommentViewModel FirstComment { get; }
        public CustomCommentViewModel SecondComment { get; }
        public CustomCommentViewModel ThirdComment { get; }

        public CommentGroupViewModel(CustomCommentViewModel firstComment, CustomCommentViewModel secondComment, CustomCommentViewModel thirdComment)
        {
            FirstComment = firstComment;
            SecondComment = secondComment;
            ThirdComment = thirdComment;
        }
    }
}

/*
 * Carries a comment-entry screen's title, prompts, error text and length bounds, and returns the
 * entered Comment and an EndCapture flag.
 */
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.Forms {
	public interface IEnterCommentParams {
        string ScreenTitle { get; set; }
        int MinLength { get; set; }
        int MaxLength { get; set; }
        Comment EnteredComment { get; set; }
        string CommentTitle { get; set; }
        string CommentInstruction { get; set; }
        string ErrorMessage { get; set; }
        bool EndCapture { get; set; }
	}
}

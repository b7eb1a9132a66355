/*
 * Lists what a status selection process needs from its observer. This includes screen and help
 * texts, prompts for mandatory and optional comments, the applicable job, task and item types, and
 * whether a photo or comment is mandatory. It also holds an int SelectStatusOnly setting and the
 * Status finally selected.
 */
using System.Windows.Forms;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes {
	public interface IStatusSelectionProcessObserver : IProcessObserverX, IProcessObserver {
		string ScreenTitle { get; set; }
		ApplicableFunctions ApplicableStatusFunction { get; set; }
		string CategoryTitle { get; set; }
		string StatusTitle { get; set; }
		string CategoryHelpText { get; set; }
		string StatusHelpText { get; set; }
		string MandatoryCommentPrompt { get; set; }
		string OptionalCommentPrompt { get; set; }
		string ApplicableJobType { get; set; }
		string ApplicableTaskType { get; set; }
		string ApplicableItemType { get; set; }
		bool PhotoMandatory { get; set; }
		bool CommentMandatory { get; set; }
		int SelectStatusOnly { get; set; }
		Status SelectedStatus { get; set; }
	}
}

/*
 * Enumerates work item states; Completed, listed first, is the default value.
 */
namespace Aga.Controls.Threading
{
	public enum WorkItemStatus
	{
		Completed,
		Queued,
		Executing,
		Aborted
	}
}

/*
 * Five possible outcomes of a permission check, including warnings and required comments.
 */
namespace Evvinia.EPOD.Processes
{
    public enum Permission
    {
        YesAllowed,
        NotAllowed,
        Warn,
        CommentRequired,
        ZFailed
    }
}

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    /// <summary>
    /// Deferred result given to the item state machine once the end comment is entered.
    /// </summary>
    public enum EndCommentResults
    {
        Next = ItemStateMachine.StContinue
    }
}

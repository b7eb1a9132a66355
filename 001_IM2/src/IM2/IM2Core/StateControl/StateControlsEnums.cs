namespace Evvinia.CEApp.StateControl
{
    public enum StateTypeEnum
    {
        SingleState         = 0,                // Process 1 state only 
        DeferredState       = 1,                // Return here on control return (but check local caches)
        ProcessNext         = 2,                // Immediately process nextstate after processing this state

        Sub                 = SingleState,
        Deferred            = DeferredState,
        Decision            = ProcessNext
    }
}

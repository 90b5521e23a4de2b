// The web service tests host listeners on this machine and share the client's process-wide state.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

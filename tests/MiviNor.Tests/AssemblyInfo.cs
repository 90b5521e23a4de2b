// The web service tests host listeners on this machine and share the client's process-wide state: the test classes run in
// one collection, a test at a time. A class of host tests ([HostFact]: the app in a process of its own against a server of
// its own) runs in a collection of its own, beside them (MiviNor.Tests.TestCollections). Four run at a time: the host
// commands' waits are timed for a machine that is not overloaded, and more apps starting at once outrun them.
[assembly: Xunit.CollectionBehavior("MiviNor.Tests.TestCollections", "MiviNor.Tests", MaxParallelThreads = 4)]

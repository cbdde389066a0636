using Xunit;

// The tests share the framework's singletons, the settings file and the phone's ports.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

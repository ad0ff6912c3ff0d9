using Xunit;

// The parts keep their settings in statics (Ustawienia, Properties.Settings, FileLocker, the registry):
// test classes that change them must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

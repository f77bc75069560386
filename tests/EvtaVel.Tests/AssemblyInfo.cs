// The tests set the static Settings.Default, so they must not run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

using Xunit;

// AdProvider is a process-wide singleton over process-wide native state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

using Xunit;

// The program keeps its work area, localizer and tools manager in static instances, so the tests
// run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

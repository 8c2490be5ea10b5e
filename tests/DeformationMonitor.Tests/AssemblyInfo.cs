// The libraries and the program keep their settings in static fields (Coord, Document, ProcessConfig,
// the ephemeris lists), so the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

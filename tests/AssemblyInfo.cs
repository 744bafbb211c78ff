using Xunit;

// The game keeps its services and the engine stand-in's player loop in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

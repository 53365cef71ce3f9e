using Xunit;

// The app keeps its state in statics (App.Client, App.Token) and the server stand-in uses fixed ports, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

using Xunit;

// WinForms has one UI thread, and the program keeps static state (settings, the open vault).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

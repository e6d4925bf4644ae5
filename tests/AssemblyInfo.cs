using Xunit;

// WinForms tests share Mono's one driver thread state: run the collections one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

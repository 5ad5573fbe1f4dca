using Xunit;

// The tests share I18N.Current, Ioc.Default and the in-process radio: they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

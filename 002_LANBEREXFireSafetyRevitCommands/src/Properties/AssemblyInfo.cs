using System.Runtime.CompilerServices;

// The tests (tests/Enterprise.Tests) call the internal model-line classes directly.
[assembly: InternalsVisibleTo("Enterprise.Tests")]

// The tests (tests/LANTALOR.Tests) drive the chart editor, whose classes are internal.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("LANTALOR.Tests")]

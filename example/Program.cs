// The start: the issue "Start" fills it.
System.Console.WriteLine();

System.Console.WriteLine("start: see the start issue");

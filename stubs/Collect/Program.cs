// The collect replacement as a program: dotnet run --project stubs/Collect -- PORT
using Collect;

var server = new CollectServer(int.Parse(args[0]));
Console.WriteLine("collect listening on 127.0.0.1:" + server.Port);
foreach (var hit in server.Hits.GetConsumingEnumerable()) Console.WriteLine("hit " + CollectServer.Format(hit));

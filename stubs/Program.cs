// Starts the stand-ins for the three outside servers on 127.0.0.1 and prints the settings that point the library at them.
using System;
using System.Linq;
using System.Threading;

var goLogin = new GoLoginStub(5101, args.Length > 0 ? args.Select(long.Parse).ToArray() : new long[] { 1 });
var adsPower = new AdsPowerStub(50325);
var bitBrowser = new BitBrowserStub();
Console.WriteLine("HTTP_REQUEST_REDIRECT=https://api.gologin.com=http://127.0.0.1:" + goLogin.Port);
Console.WriteLine("port.txt: http://127.0.0.1:" + adsPower.Port);
Console.WriteLine("BitBrowser: http://127.0.0.1:" + bitBrowser.Port);
Thread.Sleep(Timeout.Infinite);

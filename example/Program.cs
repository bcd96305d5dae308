// Starts the game: the account server, the scenes and prefabs, the Menu; then one input command a line.
using System;
using System.IO;

public static class Program
{
    public static void Main()
    {
        using (AccountServer accounts = new AccountServer(Path.Combine(AppContext.BaseDirectory, "accounts.txt")))
        {
            Host.Start(accounts.Url);
            Photon.Realtime.PhotonServer.AddRoom("Open Field", 8, true, "DevWorld");
            string line;
            while ((line = Console.ReadLine()) != null) Commands.Run(line);
        }
    }
}

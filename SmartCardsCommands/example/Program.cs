// Reads the identification of the card in the first reader with SmartCardsCommandsClass.
// Without hardware: LD_LIBRARY_PATH=/work/main/stubs/bin mono bin/Debug/net48/ReadCardExample.exe
using System;
using System.Collections.Generic;
using System.Text;
using SmartCardsCommands;

class Program
{
    static int Main()
    {
        var card = new SmartCardsCommandsClass();

        var readers = new List<string>();
        uint rv = card.Card_GetListReaders(ref readers);
        Console.WriteLine($"Readers ({rv}): {string.Join(", ", readers)}");
        if (readers.Count == 0) return 1;

        string atr = "";
        rv = card.Card_Connect(readers[0], ref atr);
        Console.WriteLine($"Connect {readers[0]}: {rv}, ATR {atr}");
        if (rv != 0) return 1;

        byte[] tachograph = { 0xFF, 0x54, 0x41, 0x43, 0x48, 0x4F };
        Console.WriteLine($"SELECT tachograph application: {card.Card_SelectCatalog(tachograph):X4}");
        Console.WriteLine($"SELECT EF 0520: {card.Card_SelectFileID(0x0520):X4}");

        byte[] id = new byte[0];
        rv = card.Card_ReadBinary2B(0, 0, 211, ref id);
        Console.WriteLine($"READ BINARY: {rv:X4}, {id.Length} bytes");
        // EF 0520 starts with the issuing nation (1 byte) and the 16-character card number.
        if (rv == 0x9000 && id.Length >= 17)
            Console.WriteLine($"Card number: {Encoding.ASCII.GetString(id, 1, 16)}");

        card.Card_Disconnect();
        card.Card_ReleaseContext();
        return rv == 0x9000 ? 0 : 1;
    }
}

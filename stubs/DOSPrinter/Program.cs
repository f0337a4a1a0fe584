// Stand-in for the ticket printer program (DOSPrinter.exe, a device): "DOSPrinter /RAW FILE" takes
// the raw ticket file and shows on standard output what the printer would print.
using System;
using System.IO;
using System.Text;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 2 || !args[0].Equals("/RAW", StringComparison.OrdinalIgnoreCase))
        {
            Console.Error.WriteLine("usage: DOSPrinter /RAW FILE");
            return 2;
        }
        Console.Write(Render(File.ReadAllBytes(args[1])));
        return 0;
    }

    /// <summary>
    /// The ticket as printed: "ESC ! n" selects the print mode (bit 3 bold: shown as **line**),
    /// a line "N*data*" is the barcode (shown as its bars' data), other bytes print as text.
    /// </summary>
    public static string Render(byte[] raw)
    {
        var output = new StringBuilder();
        bool bold = false;
        foreach (string line in Encoding.ASCII.GetString(raw).Replace("\r", "").TrimEnd('\n').Split('\n'))
        {
            var text = new StringBuilder();
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == '\x1B' && i + 2 < line.Length && line[i + 1] == '!')
                {
                    bold = (line[i + 2] & 0x08) != 0;
                    i += 2;
                }
                else
                {
                    text.Append(line[i]);
                }
            }
            string printed = text.ToString();
            if (printed.StartsWith("N*") && printed.EndsWith("*") && printed.Length > 3)
                printed = "|||| " + printed.Substring(2, printed.Length - 3) + " ||||";
            output.AppendLine(bold ? "**" + printed + "**" : printed);
        }
        return output.ToString();
    }
}

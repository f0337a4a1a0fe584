using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public partial class Client : MonoBehaviour
{
    /// <summary>
    /// Sends the bets of the calling screen as one sale of the current game, in the records of the
    /// sale reply: a header, the game's header (lt_code, draw time) and one detail per bet with its
    /// numbers. Khiladi spots are named "count,n1-n2-..."; the jackpot tables keep their bets in
    /// WriteDataDictionry (spot name, or the spot's series code on Andar Bahar), and the wheel table
    /// sends them once for each selected wheel, numbers shifted by 37 a wheel. Keno sends the slips
    /// of its cart as such spots, numbered from 1.
    /// </summary>
    public void Submit_Data(GameObject screen)
    {
        Globals.lottery game = Globals.GameList[Globals.CurrentGameNumber];
        lttype = Encoding.ASCII.GetString(game.lt_type);
        drtype = Encoding.ASCII.GetString(game.dr_type);
        float mrp = lttype[0] == 'K' ? Globals.KenoMrp : lttype[0] == 'N' ? Globals.ABMrp : Globals.RouletteMrp;

        Dictionary<string, float> bets = KERMainScript.BetButtonDictionary;
        List<int> wheels = new List<int> { 0 };
        if (screen.GetComponent<KERMainScript>() == null)
        {
            bets = Globals.WriteDataDictionry.ToDictionary(b => b.Key, b => float.Parse(b.Value));
            RolletGameHolder table = screen.GetComponent<RolletGameHolder>();
            if (table != null)
            {
                wheels = Enumerable.Range(0, table.ERToggle.Length).Where(i => table.ERToggle[i].isOn).ToList();
            }
        }
        if (lttype[0] == 'K')
        {
            bets = KenoMainScript.cartList.ToDictionary(c => c.myBets.Length + "," + string.Join("-", c.myBets.Select(n => n + 1)), c => c.myQuantity * mrp);
        }

        List<byte> details = new List<byte>();
        short count = 0;
        double amount = 0;
        foreach (int wheel in wheels)
        {
            foreach (KeyValuePair<string, float> bet in bets)
            {
                sale_result_detail det = new sale_result_detail();
                det.qty = (int)(bet.Value / mrp);
                det.fno = PadField("", 10);
                int[] numbers = new int[0];
                if (lttype[0] == 'N')
                {
                    det.match_pattern = PadField("1", 4);
                    det.slno = PadField(bet.Key, 4);
                }
                else
                {
                    string[] spot = bet.Key.Split(',');
                    numbers = spot[1].Split('-').Take(int.Parse(spot[0])).Select(n => int.Parse(n) + wheel * 37).ToArray();
                    det.match_pattern = PadField(spot[0], 4);
                    det.slno = PadField("", 4);
                }
                det.ndetl = (short)numbers.Length;
                details.AddRange(StructureToByteArray(det));
                foreach (int n in numbers)
                {
                    sale_result_detail2 num = new sale_result_detail2();
                    num.slno = PadField(n.ToString(), 4);
                    details.AddRange(StructureToByteArray(num));
                }
                count++;
                amount += det.qty * mrp;
            }
        }

        DateTime now = Globals.GetServerTime();
        Globals.b_date date = new Globals.b_date();
        date.day = (byte)now.Day;
        date.month = (byte)now.Month;
        date.year = (short)now.Year;
        sale_result_header res = new sale_result_header();
        res.ndetl = 1;
        res.date = StructureToByteArray(date);
        res.tranamt = amount;
        sale_result_header1 hdr1 = new sale_result_header1();
        hdr1.lt_code = game.lt_code.Take(5).ToArray();
        hdr1.sale_ndetl = count;
        hdr1.dr_time = Encoding.ASCII.GetBytes((drtype[0] == 'F' ? Globals.timeLastDraw : now).ToString("HHmmss"));

        byte[] data = StructureToByteArray(res).Concat(StructureToByteArray(hdr1)).Concat(details).ToArray();
        WriteData(data, (UInt16)data.Length, SALETRAN);
        if (!boolConnected)
        {
            MessageBox.Show(Globals.Server_Error);
        }
    }

    static byte[] PadField(string text, int length)
    {
        return Encoding.ASCII.GetBytes(text.PadRight(length).Substring(0, length));
    }
}

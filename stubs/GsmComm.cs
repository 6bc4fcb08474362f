// Working replacement of the GSMComm library: only the members that Program calls.
using System;
using System.IO.Ports;

namespace GsmComm.PduConverter
{
    public class SmsSubmitPdu
    {
        const string Alphabet = "@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞ\u001bÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà";

        public string Hex;

        public SmsSubmitPdu(string text, string number, byte reference)
        {
            string digits = number.TrimStart('+') + "F";
            Hex = "01" + reference.ToString("X2") + (digits.Length - 1).ToString("X2") + (number.StartsWith("+") ? "91" : "81");
            for (int i = 1; i < digits.Length; i += 2)
                Hex += digits[i] + "" + digits[i - 1];
            Hex += "0000" + text.Length.ToString("X2");
            int bits = 0, septets = 0;
            foreach (char c in text)
            {
                int code = Alphabet.IndexOf(c);
                septets |= (code < 0 ? '?' : code) << bits;
                for (bits += 7; bits >= 8; bits -= 8, septets >>= 8)
                    Hex += (septets & 255).ToString("X2");
            }
            if (bits > 0)
                Hex += septets.ToString("X2");
        }
    }
}

namespace GsmComm.GsmCommunication
{
    public class GsmCommMain
    {
        SerialPort port;

        public GsmCommMain(string portName, int baudRate, int timeout)
        {
            port = new SerialPort(portName, baudRate) { ReadTimeout = timeout, WriteTimeout = timeout };
        }

        public void Open()
        {
            port.Open();
            Command("AT+CMGF=0\r", "OK");
        }

        public void SendMessage(PduConverter.SmsSubmitPdu pdu)
        {
            Command("AT+CMGS=" + pdu.Hex.Length / 2 + "\r", "> ");
            Command("00" + pdu.Hex + "\u001a", "OK");
        }

        void Command(string text, string end)
        {
            port.Write(text);
            string answer = "";
            while (!answer.Contains(end))
            {
                answer += (char)port.ReadChar();
                if (answer.Contains("ERROR") && answer.EndsWith("\n"))
                    throw new Exception("modem answered " + answer.Trim());
            }
        }
    }
}

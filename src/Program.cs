/*
 * Sends one SMS through a GSM modem on the serial port named on the command line, printing the
 * outcome to the console. The first argument names the port, the second the recipient number, and
 * the rest form the message text. The process exits with code 1 if opening the port, building the
 * message or sending fails.
 */
using System;
using System.Diagnostics;
 
using GsmComm.GsmCommunication;
using GsmComm.PduConverter;
 
namespace NordeMex
{
    class Program
    {
        static void Main(string[] args)
        {
            Process proc = Process.GetCurrentProcess();
           
            try
            {
                Process[] processes = Process.GetProcessesByName(proc.ProcessName);

                foreach (Process process in processes)
                      if (process.Id != proc.Id)
                          process.Close();
            }
            catch { }
            
      string[] param = args[0].Split(',');
      
      int length = args.Length;
      // Fewer than two arguments make these indexes throw before any port is opened.
      string comPort = args[0];
      string contactNo = args[1];
      string sendingMsg="";
      // Every argument from index 2 on becomes one word of the text, joined by single spaces.
      for (int i = 2; i < args.Length; i++)
      {
          sendingMsg += (i > 2 ? " " : "") + args[i];
      }
           
            GsmCommMain comm;
            comm = new GsmCommMain(comPort, 9600, 150);

            bool retry;
            do
            {
                retry = false;
                try
                {
                    // A failure in opening, building the PDU or sending lands in the catch below,
                    // which prints it and sets the exit code to 1.
                    comm.Open();
                    Console.Write("Com port has been connected Success fully!.");
                    byte refNumber = 0;
                    SmsSubmitPdu pdu = new SmsSubmitPdu(sendingMsg, Convert.ToString(contactNo), refNumber);
                    int senCount = 1;
                    // With senCount at 1 the message is sent once.
                    for (int i = 0; i < senCount; i++)
                    {
                        comm.SendMessage(pdu);
                        Console.Write("Message successfully sent to " + contactNo);
                    }
                }
                catch (System.Exception ex)
                {
                     Console.Write("Com port connection failed -" + ex.Message);
                     Environment.ExitCode = 1;
                }
            }
            while (retry);

            proc.Close();
            proc.Dispose();

            // The exit code is 1 when the send failed.
            Environment.Exit(Environment.ExitCode);
        }
    }
}

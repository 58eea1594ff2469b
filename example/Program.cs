/*
 * Sends the XML file named by args[1] as request args[0] through executeUdp and prints the reply's
 * XML.
 */
using System;
using System.IO;
using GeneXus.Programs;
class Program
{
   static void Main( string[] args )
   {
      SdtWS_eFacturaData data = new SdtWS_eFacturaData( null);
      data.gxTpr_Xmldata = File.ReadAllText(args[1]);
      Console.WriteLine(new acalldgiwebservice().executeUdp(short.Parse(args[0]), data, args[2], args[3]).gxTpr_Xmldata);
   }
}

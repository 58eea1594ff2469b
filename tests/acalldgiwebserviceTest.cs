/*
 * Runs acalldgiwebservice against an in-process DGIService opened once with the efactura-dgi
 * certificate. Requests 1, 2 and 3 must reach the envelope, report and status operations, request
 * 4 must give null XML, and an unknown client certificate must throw. All tests share Service, so
 * its Received list and Ids grow across them.
 */
using System;
using System.Configuration;
using System.Threading;
using System.Xml.Linq;
using GeneXus.Programs;
using Xunit;
public class acalldgiwebserviceTest
{
   static acalldgiwebserviceTest( )
   {
      // Static field initializers run before this body, so Service is already built although
      // declared last.
      Service.Open(ConfigurationManager.AppSettings["WS_eFactura"], "efactura-dgi");
   }

   static SdtWS_eFacturaData Data( string xml )
   {
      SdtWS_eFacturaData data = new SdtWS_eFacturaData( null);
      data.gxTpr_Xmldata = xml;
      return data ;
   }

   static string Call( short request ,
                       string xml ,
                       string certName = "efactura-client" )
   {
      return new acalldgiwebservice().executeUdp(request, Data(xml), certName, "efactura-dgi").gxTpr_Xmldata;
   }

   [Fact]
   public void SendsEnvelope( )
   {
      Assert.Contains(">sobre recibido<", Call(1, "<CFE/>"));
   }

   [Fact]
   public void SendsReport( )
   {
      Assert.Contains(">reporte recibido<", Call(2, "<Reporte/>"));
   }

   [Fact]
   public void AsksStatus( )
   {
      // Ids depend on earlier tests, so the status query reuses the one just returned; Id 0 lies
      // outside 1..Count and is rejected.
      string id = XElement.Parse(Call(1, "<CFE/>")).Attribute("Id").Value;
      Assert.Equal("<Estado Id=\"" + id + "\">sobre recibido</Estado>", Call(3, "<Consulta Id=\"" + id + "\" />"));
      Assert.Equal("<Estado Id=\"0\">rechazado</Estado>", Call(3, "<Consulta Id=\"0\" />"));
   }

   [Fact]
   public void SubmitReachesServiceWithoutAnswer( )
   {
      int count = Service.Received.Count;
      SdtWS_eFacturaData result;
      new acalldgiwebservice().executeSubmit(2, Data("<Reporte/>"), "efactura-client", "efactura-dgi", out result);
      // Waits up to 300 × 100 ms, 30 seconds, for the submitted report to be recorded.
      for ( int i = 0 ; i < 300 && Service.Received.Count == count ; i++ )
      {
         Thread.Sleep(100);
      }
      Assert.Equal(count + 1, Service.Received.Count);
      Assert.Null(result);
   }

   [Fact]
   public void OtherRequestReturnsEmptyResult( )
   {
      Assert.Null(Call(4, "<CFE/>"));
   }

   [Fact]
   public void UnknownCertificateStopsCall( )
   {
      Assert.Throws<InvalidOperationException>(() => Call(1, "<CFE/>", "missing"));
   }

   static readonly DGIService Service = new DGIService( );
}

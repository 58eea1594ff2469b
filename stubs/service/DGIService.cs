// Stand-in for the tax authority's e-invoice service: numbers each envelope or report and answers its state.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Threading;
using System.Xml.Linq;
namespace GeneXus.Programs
{
   [ServiceBehavior( InstanceContextMode = InstanceContextMode.Single )]
   public class DGIService : IWS_eFactura
   {
      static void Main( string[] args )
      {
         new DGIService().Open(args[0], args[1]);
         Thread.Sleep(Timeout.Infinite);
      }

      public void Open( string address ,
                        string certName )
      {
         ServiceHost host = new ServiceHost( this, new Uri( address));
         host.AddServiceEndpoint(typeof(IWS_eFactura), SdtWS_eFactura.CreateBinding(), "");
         ServiceCredentials credentials = new ServiceCredentials( );
         credentials.ServiceCertificate.SetCertificate( StoreLocation.LocalMachine, StoreName.My, X509FindType.FindBySubjectName, certName);
         credentials.ClientCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.None;
         host.Description.Behaviors.Remove<ServiceCredentials>();
         host.Description.Behaviors.Add(credentials);
         host.Open();
      }

      public SdtWS_eFacturaData EFACRECEPCIONSOBRE( SdtWS_eFacturaData data )
      {
         // The envelope's content is ignored here, unlike the DGI service, which validates what it
         // receives; the reply's Id is only the count of calls so far.
         Received.Add("sobre");
         return Answer(Received.Count);
      }

      public SdtWS_eFacturaData EFACRECEPCIONREPORTE( SdtWS_eFacturaData data )
      {
         Received.Add("reporte");
         return Answer(Received.Count);
      }

      public SdtWS_eFacturaData EFACCONSULTARESTADOENVIO( SdtWS_eFacturaData data )
      {
         return Answer((int)XElement.Parse(data.gxTpr_Xmldata).Attribute("Id"));
      }

      private SdtWS_eFacturaData Answer( int id )
      {
         SdtWS_eFacturaData answer = new SdtWS_eFacturaData( null);
         answer.gxTpr_Xmldata = new XElement( "Estado", new XAttribute( "Id", id), id > 0 && id <= Received.Count ? Received[id-1] + " recibido" : "rechazado").ToString();
         return answer ;
      }

      public List<string> Received = new List<string>( );
   }

}

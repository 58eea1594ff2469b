/*
 * Declares the WCF contract of the e-invoice service and a client for it. SdtWS_eFacturaData
 * carries one XML string, serialized as xmlData, and is both the request and the reply of all
 * three operations. SdtWS_eFactura builds its Client from CreateBinding and the URL in the
 * WS_eFactura app setting. Each lowercase method passes its data unchanged to the matching
 * operation on the channel. DGIService hosts with the same CreateBinding, so both ends agree on
 * certificate message security.
 */
using System.Configuration;
using System.Runtime.Serialization;
using System.ServiceModel;
using GeneXus.Application;
namespace GeneXus.Programs
{
   [DataContract( Name = "WS_eFacturaData", Namespace = "http://dgi.gub.uy" )]
   public class SdtWS_eFacturaData
   {
      public SdtWS_eFacturaData( IGxContext context )
      {
      }

      [DataMember( Name = "xmlData" )]
      public string gxTpr_Xmldata ;
   }

   [ServiceContract( Name = "WS_eFactura", Namespace = "http://dgi.gub.uy" )]
   public interface IWS_eFactura
   {
      [OperationContract]
      SdtWS_eFacturaData EFACRECEPCIONSOBRE( SdtWS_eFacturaData data );

      [OperationContract]
      SdtWS_eFacturaData EFACRECEPCIONREPORTE( SdtWS_eFacturaData data );

      [OperationContract]
      SdtWS_eFacturaData EFACCONSULTARESTADOENVIO( SdtWS_eFacturaData data );
   }

   public class SdtWS_eFactura
   {
      public SdtWS_eFactura( IGxContext context )
      {
         ServiceClient = new Client( CreateBinding( ), new EndpointAddress( ConfigurationManager.AppSettings["WS_eFactura"]) );
      }

      public static WSHttpBinding CreateBinding( )
      {
         WSHttpBinding binding = new WSHttpBinding( SecurityMode.Message);
         binding.Security.Message.ClientCredentialType = MessageCredentialType.Certificate;
         // With negotiation off, the client must already hold the service certificate; with no
         // security context, each message is secured on its own, without a session handshake.
         binding.Security.Message.NegotiateServiceCredential = false;
         binding.Security.Message.EstablishSecurityContext = false;
         return binding ;
      }

      public SdtWS_eFacturaData efacrecepcionsobre( SdtWS_eFacturaData data )
      {
         return ServiceClient.Service.EFACRECEPCIONSOBRE(data) ;
      }

      public SdtWS_eFacturaData efacrecepcionreporte( SdtWS_eFacturaData data )
      {
         return ServiceClient.Service.EFACRECEPCIONREPORTE(data) ;
      }

      public SdtWS_eFacturaData efacconsultarestadoenvio( SdtWS_eFacturaData data )
      {
         return ServiceClient.Service.EFACCONSULTARESTADOENVIO(data) ;
      }

      public Client ServiceClient ;

      public class Client : ClientBase<IWS_eFactura>
      {
         public Client( WSHttpBinding binding ,
                        EndpointAddress address ) : base(binding, address)
         {
         }

         public IWS_eFactura Service
         {
            get {
               // ClientBase creates the channel on first access, after which its
               // ClientCredentials, such as the client certificate, become read-only.
               return Channel ;
            }
         }
      }
   }

}

/*
 * Sends invoice data to a remote web service through a WCF client secured with certificates, and
 * hands back the service's reply. A caller passes an operation code, the request data and two
 * certificate subject names to execute. execute stores them in fields, builds the service client
 * in initialize and then runs executePrivate. executePrivate sets the client and server
 * certificates and the endpoint identity, calls the one operation that matches the code, and ends
 * with cleanup. executeSubmit does the same work on a thread-pool thread, using a separate
 * instance.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Security.Cryptography.X509Certificates;
using GeneXus.Application;
using GeneXus.Metadata;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Programs
{
   public class acalldgiwebservice : GXProcedure
   {
      /// <summary>
      /// Used when the procedure is the entry point: it creates and owns a new context, loads its
      /// data stores and sets IsMain, so cleanup later closes this context's connections.
      /// </summary>
      public acalldgiwebservice( )
      {
         context = new GeneXus.Application.GxContext();
         GeneXus.Data.NTier.DataStoreUtil.LoadDataStores( context);
         IsMain = true ;
         context.SetDefaultTheme("Classic");
      }

      /// <summary>
      /// Shares the caller's context; IsMain is false, so cleanup leaves the caller's connections
      /// open.
      /// </summary>
      public acalldgiwebservice( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void release( )
      {
      }

      public void execute( short aP0_DGIWebService ,
                           SdtWS_eFacturaData aP1_WS_eFacturaData ,
                           string aP2_CertName ,
                           string aP3_CNCertName ,
                           out SdtWS_eFacturaData aP4_WS_eFacturaDataResult )
      {
         this.AV10DGIWebService = aP0_DGIWebService;
         this.AV12WS_eFacturaData = aP1_WS_eFacturaData;
         this.AV8CertName = aP2_CertName;
         this.AV15CNCertName = aP3_CNCertName;
         // The result starts as an empty object and stays empty when the code is not 1, 2 or 3,
         // because executePrivate then calls no operation.
         this.AV14WS_eFacturaDataResult = new SdtWS_eFacturaData(context) ;
         // initialize must run before executePrivate, because it creates the service client that
         // executePrivate sets up.
         initialize();
         executePrivate();
         aP4_WS_eFacturaDataResult=this.AV14WS_eFacturaDataResult;
      }

      public SdtWS_eFacturaData executeUdp( short aP0_DGIWebService ,
                                            SdtWS_eFacturaData aP1_WS_eFacturaData ,
                                            string aP2_CertName ,
                                            string aP3_CNCertName )
      {
         // The out argument goes into the field aP4_WS_eFacturaDataResult, and the value returned
         // is the same result read from AV14WS_eFacturaDataResult.
         execute(aP0_DGIWebService, aP1_WS_eFacturaData, aP2_CertName, aP3_CNCertName, out aP4_WS_eFacturaDataResult);
         return AV14WS_eFacturaDataResult ;
      }

      public void executeSubmit( short aP0_DGIWebService ,
                                 SdtWS_eFacturaData aP1_WS_eFacturaData ,
                                 string aP2_CertName ,
                                 string aP3_CNCertName ,
                                 out SdtWS_eFacturaData aP4_WS_eFacturaDataResult )
      {
         acalldgiwebservice objacalldgiwebservice;
         // A new instance with its own context copies the submit settings from this context, so
         // the queued work keeps its own fields.
         objacalldgiwebservice = new acalldgiwebservice();
         objacalldgiwebservice.AV10DGIWebService = aP0_DGIWebService;
         objacalldgiwebservice.AV12WS_eFacturaData = aP1_WS_eFacturaData;
         objacalldgiwebservice.AV8CertName = aP2_CertName;
         objacalldgiwebservice.AV15CNCertName = aP3_CNCertName;
         objacalldgiwebservice.AV14WS_eFacturaDataResult = new SdtWS_eFacturaData(context) ;
         objacalldgiwebservice.context.SetSubmitInitialConfig(context);
         objacalldgiwebservice.initialize();
         // The queued call runs after this method returns, so the out value is this instance's own
         // result field and not the worker's reply.
         System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(executePrivateCatch),objacalldgiwebservice);
         aP4_WS_eFacturaDataResult=this.AV14WS_eFacturaDataResult;
      }

      private void executePrivateCatch( object stateInfo )
      {
         try
         {
            ((acalldgiwebservice)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            // Writes the exception to the event log under the "Design" source, then rethrows it on
            // the worker thread.
            GXUtil.SaveToEventLog("Design", e);
            throw e;
         }
      }

      private void executePrivate( )
      {
         // Both certificates are found by subject name in the local machine's personal store:
         // AV8CertName is the client certificate, and AV15CNCertName is the expected server
         // certificate.
         AV18WS_eFactura.ServiceClient.ClientCredentials.ClientCertificate.SetCertificate( StoreLocation.LocalMachine, StoreName.My, X509FindType.FindBySubjectName, AV8CertName);
         AV18WS_eFactura.ServiceClient.ClientCredentials.ServiceCertificate.SetDefaultCertificate( StoreLocation.LocalMachine, StoreName.My, X509FindType.FindBySubjectName, AV15CNCertName);
         // Rebuilds the endpoint with its existing URI but with a DNS identity equal to
         // AV15CNCertName, which WCF checks against the server's certificate.
         AV18WS_eFactura.ServiceClient.Endpoint.Address = new EndpointAddress( AV18WS_eFactura.ServiceClient.Endpoint.Address.Uri , EndpointIdentity.CreateDnsIdentity( AV15CNCertName)             );
         // Code 3 calls efacconsultarestadoenvio, 1 calls efacrecepcionsobre and 2 calls
         // efacrecepcionreporte; the codes are distinct, so at most one call runs.
         if ( AV10DGIWebService == 3 )
         {
            AV14WS_eFacturaDataResult = AV18WS_eFactura.efacconsultarestadoenvio(AV12WS_eFacturaData);
         }
         if ( AV10DGIWebService == 1 )
         {
            AV14WS_eFacturaDataResult = AV18WS_eFactura.efacrecepcionsobre(AV12WS_eFacturaData);
         }
         if ( AV10DGIWebService == 2 )
         {
            AV14WS_eFacturaDataResult = AV18WS_eFactura.efacrecepcionreporte(AV12WS_eFacturaData);
         }
         cleanup();
      }

      public void cleanup( )
      {
         CloseOpenCursors();
         // Only an instance that created its own context closes that context's connections.
         if ( IsMain )
         {
            context.CloseConnections();
         }
         exitApplication();
      }

      protected void CloseOpenCursors( )
      {
      }

      public override void initialize( )
      {
         AV18WS_eFactura = new SdtWS_eFactura(context);
         // Clears any error code left in the context before the service call.
         context.Gx_err = 0;
      }

      private short AV10DGIWebService ;
      private string AV8CertName ;
      private string AV15CNCertName ;
      private SdtWS_eFacturaData aP4_WS_eFacturaDataResult ;
      private SdtWS_eFacturaData AV12WS_eFacturaData ;
      private SdtWS_eFacturaData AV14WS_eFacturaDataResult ;
      private SdtWS_eFactura AV18WS_eFactura ;
   }

}

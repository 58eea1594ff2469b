// Stand-in for the GeneXus runtime.
using System;
using GeneXus.Application;
namespace GeneXus.Application
{
   public interface IGxContext
   {
      short Gx_err { get; set; }
      void SetDefaultTheme( string theme );
      void SetSubmitInitialConfig( IGxContext context );
      void CloseConnections( );
   }

   public class GxContext : IGxContext
   {
      public short Gx_err { get; set; }

      public void SetDefaultTheme( string theme )
      {
         this.theme = theme;
      }

      public void SetSubmitInitialConfig( IGxContext context )
      {
         theme = ((GxContext)context).theme;
      }

      /// <summary>
      /// Nothing is closed in this stub, unlike the GeneXus runtime, which closes the context's
      /// database connections.
      /// </summary>
      public void CloseConnections( )
      {
      }

      private string theme ;
   }
}

namespace GeneXus.Metadata
{
}

namespace GeneXus.Procedure
{
   public abstract class GXProcedure
   {
      public abstract void initialize( );

      protected void exitApplication( )
      {
      }

      protected IGxContext context ;
      protected bool IsMain ;
   }
}

namespace GeneXus.Data.NTier
{
   public class DataStoreUtil
   {
      public static void LoadDataStores( IGxContext context )
      {
      }
   }
}

namespace GeneXus.Utils
{
   public class GXUtil
   {
      public static void SaveToEventLog( string source ,
                                         Exception e )
      {
         Console.Error.WriteLine(source + ": " + e);
      }
   }
}

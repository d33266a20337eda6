/*
 * Holds one user entry with a code, name, email, an HTML text and a "nuevo" flag. Each property
 * reads and writes one protected field, and its JsonPropertyName sets the key used in JSON, so a
 * collection of these serializes as objects with the keys Usuario, Usuario_nombre, Usuario_email,
 * Usuario_html and Usuario_nuevo. The constructor keeps the context and calls initialize.
 * initialize sets the four strings to "", so an entry whose fields were never set serializes them
 * as "" rather than null.
 */
using System;
using System.Text.Json.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Programs {
   /* SDT sdt_act_usuario of Intranetu8: a user permitted on a board. */
   public class Sdtsdt_act_usuario : GxUserType
   {
      /// <summary>
      /// Without initialize the string fields would stay null.
      /// </summary>
      public Sdtsdt_act_usuario( IGxContext context )
      {
         this.context = context;
         initialize();
      }

      [JsonPropertyName("Usuario")]
      public string gxTpr_Usuario
      {
         get {
            return gxTv_Sdtsdt_act_usuario_Usuario ;
         }

         set {
            gxTv_Sdtsdt_act_usuario_Usuario = value;
         }

      }

      [JsonPropertyName("Usuario_nombre")]
      public string gxTpr_Usuario_nombre
      {
         get {
            return gxTv_Sdtsdt_act_usuario_Usuario_nombre ;
         }

         set {
            gxTv_Sdtsdt_act_usuario_Usuario_nombre = value;
         }

      }

      [JsonPropertyName("Usuario_email")]
      public string gxTpr_Usuario_email
      {
         get {
            return gxTv_Sdtsdt_act_usuario_Usuario_email ;
         }

         set {
            gxTv_Sdtsdt_act_usuario_Usuario_email = value;
         }

      }

      [JsonPropertyName("Usuario_html")]
      public string gxTpr_Usuario_html
      {
         get {
            return gxTv_Sdtsdt_act_usuario_Usuario_html ;
         }

         set {
            gxTv_Sdtsdt_act_usuario_Usuario_html = value;
         }

      }

      /// <summary>
      /// Not touched by initialize, so it keeps the bool default, false.
      /// </summary>
      [JsonPropertyName("Usuario_nuevo")]
      public bool gxTpr_Usuario_nuevo
      {
         get {
            return gxTv_Sdtsdt_act_usuario_Usuario_nuevo ;
         }

         set {
            gxTv_Sdtsdt_act_usuario_Usuario_nuevo = value;
         }

      }

      public void initialize( )
      {
         gxTv_Sdtsdt_act_usuario_Usuario = "";
         gxTv_Sdtsdt_act_usuario_Usuario_nombre = "";
         gxTv_Sdtsdt_act_usuario_Usuario_email = "";
         gxTv_Sdtsdt_act_usuario_Usuario_html = "";
         return  ;
      }

      protected bool gxTv_Sdtsdt_act_usuario_Usuario_nuevo ;
      protected string gxTv_Sdtsdt_act_usuario_Usuario ;
      protected string gxTv_Sdtsdt_act_usuario_Usuario_nombre ;
      protected string gxTv_Sdtsdt_act_usuario_Usuario_email ;
      protected string gxTv_Sdtsdt_act_usuario_Usuario_html ;
   }

}

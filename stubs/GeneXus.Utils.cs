/* Stands in for the GeneXus .NET runtime (GxClasses), namespace GeneXus.Utils:
   string, date and collection functions as GeneXus defines them, and the base of the SDTs. */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using GeneXus.Application;
using GeneXus.Data.NTier;
namespace GeneXus.Utils {
   public class GXUtil
   {
      public static void SaveToEventLog( string source ,
                                         Exception e )
      {
         Console.Error.WriteLine(source + ": " + e);
      }
   }

   public class StringUtil
   {
      /* Character values compare as GeneXus compares them: trailing spaces do not count. */
      public static int StrCmp( string s1 ,
                                string s2 )
      {
         return string.CompareOrdinal(RTrim(s1), RTrim(s2));
      }

      public static string RTrim( string s )
      {
         return s.TrimEnd(' ');
      }

      public static string Trim( string s )
      {
         return s.Trim(' ');
      }

      /* The number with that many decimals, right-aligned in that length; asterisks when it does not fit. */
      public static string Str( decimal value ,
                                int length ,
                                int decimals )
      {
         string s = Math.Round(value, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals, CultureInfo.InvariantCulture);
         return s.Length > length ? new string('*', length) : s.PadLeft(length);
      }

      public static string StringReplace( string s ,
                                          string oldValue ,
                                          string newValue )
      {
         return s.Replace(oldValue, newValue);
      }
   }

   public class DateTimeUtil
   {
      public static DateTime ResetTime( DateTime date )
      {
         return date.Date;
      }

      /* The date and time of the database server that the provider's data store reaches. */
      public static DateTime ServerNow( IGxContext context ,
                                        IDataStoreProvider dataStore )
      {
         return dataStore.serverNow();
      }

      /* Sunday 1 ... Saturday 7. */
      public static int Dow( DateTime date )
      {
         return (int)date.DayOfWeek + 1;
      }

      public static DateTime DAdd( DateTime date ,
                                   int days )
      {
         return date.AddDays(days);
      }

      public static int Day( DateTime date )
      {
         return date.Day;
      }

      public static int Year( DateTime date )
      {
         return date.Year;
      }
   }

   /* Items count from 1 to Count. */
   public class GxSimpleCollection<T>
   {
      /* Index 0 appends; another inserts the item at that position. */
      public void Add( T item ,
                       int index )
      {
         if ( index == 0 )
         {
            items.Add(item);
         }
         else
         {
            items.Insert(index - 1, item);
         }
      }

      public T Item( int index )
      {
         return items[index - 1];
      }

      public int Count
      {
         get {
            return items.Count;
         }

      }

      /* Loads a JSON array; empty text leaves the collection empty. */
      public void FromJSonString( string s ,
                                  object messages )
      {
         items.Clear();
         if ( ! String.IsNullOrEmpty(s) )
         {
            items.AddRange(JsonSerializer.Deserialize<List<T>>(s));
         }
      }

      public string ToJSonString( bool includeState )
      {
         return JsonSerializer.Serialize(items);
      }

      private readonly List<T> items = new List<T>() ;
   }

   public class GXBaseCollection<T> : GxSimpleCollection<T> where T : GxUserType
   {
      public GXBaseCollection( IGxContext context ,
                               string type ,
                               string nameSpace )
      {
      }

   }

   /* The base of the structured data types (SDT). */
   public class GxUserType
   {
      protected IGxContext context ;
   }

}

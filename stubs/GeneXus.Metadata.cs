/* Stands in for the GeneXus .NET runtime (GxClasses), namespace GeneXus.Metadata: calls a class by its name. */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace GeneXus.Metadata {
   public class ClassLoader
   {
      /* Looks for nspace.clss in the calling assembly, then in the assembly named assemblyName; creates it with
         constructorArgs and calls its method with args. Out parameters come back in args. */
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static void Execute( string assemblyName ,
                                  string nspace ,
                                  string clss ,
                                  Object[] constructorArgs ,
                                  string mthd ,
                                  Object[] args )
      {
         string typeName = nspace + "." + clss;
         Type type = Assembly.GetCallingAssembly().GetType(typeName) ?? Assembly.Load(assemblyName).GetType(typeName, true);
         object instance = Activator.CreateInstance(type, constructorArgs);
         MethodInfo method = Array.Find(type.GetMethods(), m => m.Name == mthd && m.GetParameters().Length == args.Length);
         method.Invoke(instance, args);
      }
   }

}

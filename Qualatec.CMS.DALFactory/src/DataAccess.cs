/*
 * Builds the data-access objects of the CMS at run time through reflection, so callers depend only
 * on the interfaces and never on a concrete class. Each Create method adds a fixed class suffix to
 * an assembly name, loads that assembly with Assembly.Load, creates the class with CreateInstance
 * and casts the result to the matching interface. Every method but CreateCommon takes the assembly
 * name from the shared path field, which is read from configuration once. CreateCommon names its
 * assembly and class literally. Nothing is cached, so each call returns a new object, and callers
 * that want to reuse one must keep it themselves.
 */
using System.Reflection;
using Qualatec.CMS.ComSqlDAL;
using Qualatec.CMS.Config;

namespace Qualatec.CMS.DALFactory
{
	   /// <summary>
	   ///  抽象工厂模式创建DAL
	   /// </summary>
	   public sealed class DataAccess
	   {
	       /// <summary>
	       /// Assembly name read once from CMSConfig.DALSQLInstance when the class is initialized.
	       /// It is used twice: as the name given to Assembly.Load and as the namespace prefix of
	       /// each class name. The configured assembly must therefore hold its classes in a
	       /// namespace spelled exactly like the assembly. If reading the setting throws, type
	       /// initialization fails and every later use of DataAccess throws
	       /// TypeInitializationException.
	       /// </summary>
	       private static readonly string path = CMSConfig.DALSQLInstance;

          
	      
	       #region NodeTypeDAL

	          /// <summary>
	          /// 创建NodeTypeDAL 的实例
	          /// </summary>
	          /// <returns></returns>
	          public static INodeTypeDAL CreateNodeTypeDAL()
	          {
	              // Joins the shared prefix and the class suffix into a full type name. With the
	              // prefix "Qualatec.CMS.ComSqlDAL", the name CreateCommon spells out, this gives
	              // "Qualatec.CMS.ComSqlDAL.NodeTypeDAL".
	              string ClassNamespace = path + ".NodeTypeDAL";
	              // Assembly.Load runs on every call, but an assembly that is already loaded is
	              // returned rather than loaded again. CreateInstance then calls the public
	              // parameterless constructor. A missing assembly throws here, while a missing
	              // type makes CreateInstance return null.
	              object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	              // A null from a type that was not found passes through the cast, so the caller
	              // gets null. A type that was found but does not implement INodeTypeDAL throws
	              // InvalidCastException here.
	              return (INodeTypeDAL)objType;
	          }

	        #endregion


           #region NodeAddionalPubDAL

              /// <summary>
              /// 创建NodeAddionalPubDAL 的实例
              /// </summary>
              /// <returns></returns>
              public static INodeAddionalPubDAL CreateNodeAddionalPubDAL()
              {
                  // Follows the same reflection path as CreateNodeTypeDAL. CreateInstance matches
                  // type names case-sensitively, so this suffix must equal the class name exactly.
                  string ClassNamespace = path + ".NodeAddionalPubDAL";
                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
                  return (INodeAddionalPubDAL)objType;
              }

            #endregion



           #region ContentPubTypeDAL

              /// <summary>
              /// 创建ContentPubTypeDAL 的实例
              /// </summary>
              /// <returns></returns>
              public static IContentPubTypeDAL CreateContentPubTypeDAL()
              {
                  // Each call creates a new IContentPubTypeDAL object; it is not shared with
                  // earlier callers.
                  string ClassNamespace = path + ".ContentPubTypeDAL";
                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
                  return (IContentPubTypeDAL)objType;
              }

            #endregion


		      #region ModelDAL

	              /// <summary>
	              /// 创建ModelDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IModelDAL CreateModelDAL()
	              {
	                  // The "ModelDAL" suffix must name a class in path's namespace, or the method
	                  // returns null instead of throwing.
	                  string ClassNamespace = path + ".ModelDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IModelDAL)objType;
	              }

	            #endregion


	          #region FormInputTypeDAL

	              /// <summary>
	              /// 创建FormInputTypeDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IFormInputTypeDAL CreateFormInputTypeDAL()
	              {
	                  // Returns null when no class of this name exists, so callers that skip a
	                  // null check fail later, at first use.
	                  string ClassNamespace = path + ".FormInputTypeDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IFormInputTypeDAL)objType;
	              }

	            #endregion



	          #region ContentWorkFlowDAL

	              /// <summary>
	              /// 创建ContentWorkFlowDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IContentWorkFlowDAL CreateContentWorkFlowDAL()
	              {
	                  // Loads the class from the configured assembly, so changing DALSQLInstance
	                  // changes which implementation every caller gets.
	                  string ClassNamespace = path + ".ContentWorkFlowDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IContentWorkFlowDAL)objType;
	              }

	            #endregion



	          #region NodeGroupDAL

	              /// <summary>
	              /// 创建NodeGroupDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static INodeGroupDAL CreateNodeGroupDAL()
	              {
	                  // The type name is built anew on every call; there is no lookup table to
	                  // update when a class is renamed.
	                  string ClassNamespace = path + ".NodeGroupDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (INodeGroupDAL)objType;
	              }

	            #endregion


	          #region advscontentDAL

	              /// <summary>
	              /// 创建advscontentDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IAdvscontentDAL CreateadvscontentDAL()
	              {
	                  // The suffix is written "AdvscontentDAL" with a capital A, while the method
	                  // name uses "advscontent". Because CreateInstance matches names
	                  // case-sensitively, the suffix has to follow the class name, not the method
	                  // name.
	                  string ClassNamespace = path + ".AdvscontentDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IAdvscontentDAL)objType;
	              }

	            #endregion


	          #region UserBaseDAL

	              /// <summary>
	              /// 创建UserBaseDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IUserBaseDAL CreateUserBaseDAL()
	              {
	                  // Each call makes a separate IUserBaseDAL object, so no state carries over
	                  // between two calls.
	                  string ClassNamespace = path + ".UserBaseDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IUserBaseDAL)objType;
	              }

	            #endregion


	          #region RecomContentDAL

	              /// <summary>
	              /// 创建RecomContentDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IRecomContentDAL CreateRecomContentDAL()
	              {
	                  // A class that exists but does not implement IRecomContentDAL fails at the
	                  // cast below with InvalidCastException.
	                  string ClassNamespace = path + ".RecomContentDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IRecomContentDAL)objType;
	              }

	            #endregion



	          #region FormInputLimitTypeDAL

	              /// <summary>
	              /// 创建FormInputLimitTypeDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IFormInputLimitTypeDAL CreateFormInputLimitTypeDAL()
	              {
	                  // Follows the same reflection steps as the other methods; only the suffix
	                  // and the target interface differ.
	                  string ClassNamespace = path + ".FormInputLimitTypeDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IFormInputLimitTypeDAL)objType;
	              }

	            #endregion


	          #region advshitDAL

	              /// <summary>
	              /// 创建advshitDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IAdvshitDAL CreateadvshitDAL()
	              {
	                  // The suffix is capitalised "AdvshitDAL", unlike the method name. Type-name
	                  // matching is case-sensitive, so the class must be spelled exactly so.
	                  string ClassNamespace = path + ".AdvshitDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IAdvshitDAL)objType;
	              }

	            #endregion


	          #region advscustomerDAL

	              /// <summary>
	              /// 创建advscustomerDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IAdvscustomerDAL CreateadvscustomerDAL()
	              {
	                  // The suffix is capitalised "AdvscustomerDAL", unlike the method name.
	                  // Type-name matching is case-sensitive, so the class must be spelled exactly
	                  // so.
	                  string ClassNamespace = path + ".AdvscustomerDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IAdvscustomerDAL)objType;
	              }

	            #endregion



	          #region WordReplaceDAL

	              /// <summary>
	              /// 创建WordReplaceDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IWordReplaceDAL CreateWordReplaceDAL()
	              {
	                  // The constructor of the loaded class runs inside CreateInstance, so any
	                  // exception it throws reaches the caller wrapped in a
	                  // TargetInvocationException.
	                  string ClassNamespace = path + ".WordReplaceDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IWordReplaceDAL)objType;
	              }

	            #endregion


	          #region RecomDAL

	              /// <summary>
	              /// 创建RecomDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IRecomDAL CreateRecomDAL()
	              {
	                  // The type name is resolved against the configured assembly only; a class of
	                  // this name in another assembly is never found.
	                  string ClassNamespace = path + ".RecomDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IRecomDAL)objType;
	              }

	            #endregion


	          #region ContentDAL

	              /// <summary>
	              /// 创建ContentDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IContentDAL CreateContentDAL()
	              {
	                  // Follows the same reflection path as the others; a missing type gives null,
	                  // and a mismatched type throws at the cast.
	                  string ClassNamespace = path + ".ContentDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IContentDAL)objType;
	              }

	            #endregion


	          #region FormInputValueDAL

	              /// <summary>
	              /// 创建FormInputValueDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IFormInputValueDAL CreateFormInputValueDAL()
	              {
	                  // A new IFormInputValueDAL object is made on every call, so repeated calls
	                  // each pay the reflection cost.
	                  string ClassNamespace = path + ".FormInputValueDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IFormInputValueDAL)objType;
	              }

	            #endregion


	          #region ParamTypeDAL

	              /// <summary>
	              /// 创建ParamTypeDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IParamTypeDAL CreateParamTypeDAL()
	              {
	                  // The suffix must match a class that has a public parameterless constructor,
	                  // because CreateInstance uses that constructor.
	                  string ClassNamespace = path + ".ParamTypeDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IParamTypeDAL)objType;
	              }

	            #endregion


	          #region PSNDAL

	              /// <summary>
	              /// 创建PSNDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IPSNDAL CreatePSNDAL()
	              {
	                  // Joins path and "PSNDAL"; the class must sit directly in the namespace
	                  // named by path.
	                  string ClassNamespace = path + ".PSNDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IPSNDAL)objType;
	              }

	            #endregion


	          #region NodeContentSortDAL

	              /// <summary>
	              /// 创建NodeContentSortDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static INodeContentSortDAL CreateNodeContentSortDAL()
	              {
	                  // Returns a fresh INodeContentSortDAL each time, or null if the configured
	                  // assembly lacks the class.
	                  string ClassNamespace = path + ".NodeContentSortDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (INodeContentSortDAL)objType;
	              }

	            #endregion


	          #region ContentUpFileDAL

	              /// <summary>
	              /// 创建ContentUpFileDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IContentUpFileDAL CreateContentUpFileDAL()
	              {
	                  // Follows the same reflection path as the others; the result depends
	                  // entirely on the configured assembly name.
	                  string ClassNamespace = path + ".ContentUpFileDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IContentUpFileDAL)objType;
	              }

	            #endregion

          #region CommonDAL

            /// <summary>
            /// 创建ICommonDAL 的实例
            /// </summary>
            /// <returns></returns>
            public static ICommonDAL CreateCommon()
            {
                // Unlike every other factory method, the assembly and class names are literal
                // here. CommonDAL therefore always comes from the named assembly, whatever
                // DALSQLInstance holds.
                string ClassNamespace = "Qualatec.CMS.ComSqlDAL.CommonDAL";
                // Uses the same reflection steps as the other methods: a missing type gives null,
                // and a missing assembly throws.
                object objType = Assembly.Load("Qualatec.CMS.ComSqlDAL").CreateInstance(ClassNamespace);
                  return (ICommonDAL)objType;
            }

	        #endregion


          #region TimeZoneDAL

	              /// <summary>
	              /// 创建TimeZoneDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static ITimeZoneDAL CreateTimeZoneDAL()
	              {
	                  // Follows the same reflection path; the class must implement ITimeZoneDAL or
	                  // the cast below throws.
	                  string ClassNamespace = path + ".TimeZoneDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (ITimeZoneDAL)objType;
	              }

	            #endregion


		      #region NodeDAL

	              /// <summary>
	              /// 创建NodeDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static INodeDAL CreateNodeDAL()
	              {
	                  // Each call builds a new INodeDAL object from the configured assembly.
	                  string ClassNamespace = path + ".NodeDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (INodeDAL)objType;
	              }

	            #endregion


	          #region LogDAL

	              /// <summary>
	              /// 创建LogDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static ILogDAL CreateLogDAL()
	              {
	                  // Returns null rather than throwing when "LogDAL" is not found, so callers
	                  // must check before logging.
	                  string ClassNamespace = path + ".LogDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (ILogDAL)objType;
	              }

	            #endregion


	          #region RecomTemplateDAL

	              /// <summary>
	              /// 创建RecomTemplateDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IRecomTemplateDAL CreateRecomTemplateDAL()
	              {
	                  // The type name combines the configured prefix with "RecomTemplateDAL"; both
	                  // parts must match the class exactly.
	                  string ClassNamespace = path + ".RecomTemplateDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IRecomTemplateDAL)objType;
	              }

	            #endregion


	          #region ModelFieldDAL

	              /// <summary>
	              /// 创建ModelFieldDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IModelFieldDAL CreateModelFieldDAL()
	              {
	                  // Each call makes a new IModelFieldDAL object, so callers that make many
	                  // calls should keep one instance.
	                  string ClassNamespace = path + ".ModelFieldDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IModelFieldDAL)objType;
	              }

	            #endregion


	          #region FormInputValueTypeDAL

	              /// <summary>
	              /// 创建FormInputValueTypeDAL 的实例
	              /// </summary>
	              /// <returns></returns>
	              public static IFormInputValueTypeDAL CreateFormInputValueTypeDAL()
	              {
	                  // Follows the same reflection path as the others; a missing type yields null
	                  // and a wrong type throws InvalidCastException.
	                  string ClassNamespace = path + ".FormInputValueTypeDAL";
	                  object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
	                  return (IFormInputValueTypeDAL)objType;
	              }

	            #endregion
	   }
}

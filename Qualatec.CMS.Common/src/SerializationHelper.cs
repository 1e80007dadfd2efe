/*
 * Reads and writes objects as XML through XmlSerializer, either to a file path or to an in-memory
 * string. The file methods open a FileStream and close it in a finally block whether or not
 * serialization throws. The string methods use StringWriter and StringReader inside using blocks.
 */
using System;
using System.IO;
using System.Xml.Serialization;
namespace Qualatec.CMS.Common
{
    public class SerializationHelper
    {
        public SerializationHelper()
        { }
        /// <summary>
        /// 通过文件名和类型，反序列化对象
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static object Load(System.Type type, string filename)
        {
            FileStream fs = null;
            // The file is opened read-only but shared for reading and writing, so it can be loaded
            // while another handle has it open. A missing file throws from the FileStream
            // constructor.
            try
            {
                //打开文件
                fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                XmlSerializer xs = new XmlSerializer(type);
                //反序列化对象
                return xs.Deserialize(fs);
            }
            catch (System.Exception ex)
            {
                // Any exception, including a deserialization error for a type mismatch, is passed
                // on to the caller after finally closes the stream.
                throw ex;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// 指定文件名和要序列化的对象，序列化对象
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool Save(object obj, string filename)
        {
            bool result = false;
            // Save opens with FileMode.Create, which truncates an existing file before
            // serializing. If serialization then throws, the file is left with whatever was
            // written before the error.
            FileStream fs = null;
            try
            {
                //打开文件
                fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                // The serializer is built from the object's runtime type, so a derived object is
                // written with its own type's root element.
                XmlSerializer xs = new XmlSerializer(obj.GetType());
                //序列化对象
                xs.Serialize(fs, obj);
                result = true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
            // This only ever returns true, because every failure throws instead of returning
            // false.
            return result;
        }

        /// <summary>
        /// 通过对象序列化一个字符串并返回
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetString(System.Type type, object obj)
        {
            using (StringWriter sw = new StringWriter())
            {
                // Unlike Save, this uses the type passed in, not obj.GetType().
                XmlSerializer x = new XmlSerializer(type);
                x.Serialize(sw, obj);
                return sw.ToString();
            }
        }
        /// <summary>
        /// 根据一个字符串反序列化对象
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static object GetObj(string value, Type type)
        {
            using (StringReader sw = new StringReader(value))
            {
                XmlSerializer x = new XmlSerializer(type);
                return x.Deserialize(sw);
            }
        }
    }
}

/*
 * Attaches a text key to enum members and reads it back by reflection, returning the value's own
 * name when no key is attached.
 */
using System;
using System.Reflection;

namespace Selbera.Comm.Devices.HPCTask
{
    /// <summary>
    ///枚举扩展方法类
    /// </summary>
    public class EnumDescription : Attribute
    {
        /// <summary>
        /// 赋予属性字段
        /// </summary>
        public string Text;

        /// <summary>
        /// 构造基类
        /// </summary>
        /// <param name="text"></param>
        public EnumDescription(string text)
        {
            this.Text = text;
        }

        /// <summary>
        ///  获取枚举类的描述
        /// </summary>
        /// <param name="en">枚举类</param>
        /// <returns>枚举类的描述</returns>
        public static string GetEnumDescription(Enum en)
        {
            Type type = en.GetType();

            // A value that matches no declared member, such as an undefined number, yields an
            // empty array, so the name fallback is used.
            MemberInfo[] memInfo = type.GetMember(en.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                // Inherited attributes are not searched, and the first match wins.
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(EnumDescription), false);
                if (attrs != null && attrs.Length > 0)
                    return ((EnumDescription)attrs[0]).Text;
            }
            return en.ToString();
        }
    }
}

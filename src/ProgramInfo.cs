using System.Reflection;
using System.Runtime.InteropServices;

namespace ConnectionMgr
{
    /// <summary>
    /// Information about this program's assembly
    /// </summary>
    static class ProgramInfo
    {
        /// <summary>
        /// The GUID of the assembly (its Guid attribute)
        /// </summary>
        public static string AssemblyGuid
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(GuidAttribute), false);
                return attributes.Length == 0 ? string.Empty : ((GuidAttribute)attributes[0]).Value;
            }
        }
    }
}

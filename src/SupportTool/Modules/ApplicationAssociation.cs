/*
 * Declares the COM interop for asking Windows which program is the default for a file extension,
 * URL protocol, Start-menu client or MIME type. Creating ApplicationAssociationRegistration and
 * casting it to IApplicationAssociationRegistration gives the object whose QueryCurrentDefault
 * answers.
 */
using System.Runtime.InteropServices;

namespace SupportTool.Modules
{
    // The Windows shell's association registry (shobjidl.h), for ModuleOS.GetDefaultBrowserVista.

    public enum ASSOCIATIONTYPE
    {
        /// <summary>
        /// Members count up from 0 in this order, which is the number the native call receives, so
        /// they must not be reordered.
        /// </summary>
        AT_FILEEXTENSION,
        AT_URLPROTOCOL,
        AT_STARTMENUCLIENT,
        AT_MIMETYPE
    }

    public enum ASSOCIATIONLEVEL
    {
        AL_MACHINE,
        AL_EFFECTIVE,
        AL_USER
    }

    [ComImport, Guid("4e530b0a-e611-4c77-a3ac-9031d022281b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IApplicationAssociationRegistration
    {
        void QueryCurrentDefault([MarshalAs(UnmanagedType.LPWStr)] string pszQuery, ASSOCIATIONTYPE atQueryType, ASSOCIATIONLEVEL alQueryLevel, [MarshalAs(UnmanagedType.LPWStr)] out string ppszAssociation);
    }

    [ComImport, Guid("591209c7-767b-42b2-9fba-44ee4615f2c7")]
    public class ApplicationAssociationRegistration
    {
    }
}

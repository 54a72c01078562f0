/*
 * Declares COM interop types for the DvApi32 library; the TypeIdentifier attributes make them
 * match by GUID and name rather than through a referenced assembly. Control runs from
 * IApplication.Logon, which returns an Account, to Account.GetSpecialArchive, which takes a
 * DvArchiveTypes value and returns an Archive, and ends with Account.Logoff. Each member is a
 * runtime-implemented COM call selected by its DispId, so the GUIDs, DispIds and enum numbers must
 * stay exactly as they are.
 */
namespace DvApi32
{
    using Microsoft.Win32;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;
    
    
    /// <summary>
    /// Only the members declared here can be called through this embedded interface.
    /// </summary>
    [CompilerGenerated()]
    [Guid("2922CA18-433C-4283-8DEC-0F837F116FF2")]
    [TypeIdentifier()]
    [ComImport()]
    public interface IApplication
    {
        
        /// <summary>
        /// All six arguments are optional VARIANTs, so each omitted one is passed as a missing
        /// value; the interface pointer that comes back is wrapped as Account.
        /// </summary>
        [DispId(268435715)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        DvApi32.Account Logon([In()] [MarshalAs(UnmanagedType.Struct)] [Optional()] object server, [In()] [MarshalAs(UnmanagedType.Struct)] [Optional()] object User, [In()] [MarshalAs(UnmanagedType.Struct)] [Optional()] object password, [In()] [MarshalAs(UnmanagedType.Struct)] [Optional()] object profile, [In()] [MarshalAs(UnmanagedType.Struct)] [Optional()] object Dctl, [In()] [MarshalAs(UnmanagedType.Struct)] [Optional()] object cmd);
        
        /// <summary>
        /// Write-only: there is a setter and no getter, so the option cannot be read back.
        /// </summary>
        [DispId(268435717)]
        DvApi32.DvLoginOptions LoginOptions {
            [DispId(268435717)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
    }
    
    [CompilerGenerated()]
    [Guid("2E97D879-ACC5-49EC-A223-F2DDD2BEB47C")]
    [TypeIdentifier()]
    [ComImport()]
    public interface Account
    {
        
        /// <summary>
        /// The enum is passed as its underlying integer, so it must match the number the COM side
        /// expects.
        /// </summary>
        [DispId(268435714)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        DvApi32.Archive GetSpecialArchive([In()] DvApi32.DvArchiveTypes typeArchive);
        
        [DispId(268435726)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Logoff();
    }
    
    /// <summary>
    /// Values are not contiguous (0 to 24, 100 to 117, 200, 1000); a new member needs the number
    /// the COM library defines, not the next free one.
    /// </summary>
    [TypeIdentifier("065025ee-34e0-4172-b215-90e5bb3b1178", "DvApi32.DvArchiveTypes")]
    public enum DvArchiveTypes
    {
        
        DvArchiveRoot = 0,
        
        DvArchiveUserRoot = 1,
        
        DvArchiveCommon = 2,
        
        DvArchiveFaxBox = 3,
        
        DvArchiveAddress = 4,
        
        DvArchiveTextModules = 5,
        
        DvArchiveWeb = 6,
        
        DvArchiveGroups = 7,
        
        DvArchiveForms = 8,
        
        DvArchiveNews = 9,
        
        DvArchiveTemplate = 10,
        
        DvArchiveFormsInclude = 11,
        
        DvArchiveTVIndex = 12,
        
        DvArchiveStyles = 13,
        
        DvArchiveAutomationState = 14,
        
        DvArchiveErrorLog = 15,
        
        DvArchiveMedia = 16,
        
        DvArchiveCommonSpam = 17,
        
        DvArchiveGeneralDelivery = 18,
        
        DvArchiveCertificates = 19,
        
        DvArchiveAudio = 20,
        
        DvArchiveFeeds = 21,
        
        DvArchiveRecordings = 22,
        
        DvArchiveCamera = 23,
        
        DvArchiveInternalAddress = 24,
        
        DvArchivePersonal = 100,
        
        DvArchivePersonalIn = 101,
        
        DvArchivePersonalOut = 102,
        
        DvArchivePersonalTextModules = 103,
        
        DvArchivePersonalContacts = 104,
        
        DvArchivePersonalDrafts = 105,
        
        DvArchivePersonalAddress = 106,
        
        DvArchivePersonalCalendar = 107,
        
        DvArchivePersonalReminder = 108,
        
        DvArchivePersonalToDo = 109,
        
        DvArchivePersonalLinks = 110,
        
        DvArchivePersonalTemplate = 111,
        
        DvArchivePersonalTrash = 112,
        
        DvArchivePersonalPortal = 113,
        
        DvArchivePersonalTV = 114,
        
        DvArchivePersonalAccessLog = 115,
        
        DvArchivePersonalSpam = 116,
        
        DvArchivePersonalApps = 117,
        
        DvResourceCover = 200,
        
        DvArchiveJobs = 1000,
    }

    [TypeIdentifier("065025ee-34e0-4172-b215-90e5bb3b1178", "DvApi32.DvLoginOptions")]
    public enum DvLoginOptions
    {
        
        DvLoginForceAsyncDuplicate = 1,
    }
}

/*
 * Declares the part of the Windows Firewall COM API that the program uses, as interop interfaces
 * the runtime binds to COM objects through their GUIDs. INetFwPolicy2 is the entry point: its
 * Rules property yields an INetFwRules collection that can be enumerated, added to, or have a rule
 * removed by name. Each rule is seen through INetFwRule for its name alone, or through INetFwRule2
 * for name, description, protocol, local ports, direction, enabled flag and profiles. Nothing here
 * creates a policy object, so callers must obtain one from COM and cast it to INetFwPolicy2.
 */
namespace NetFwTypeLib
{
    /// <summary>Contains information about how Windows Firewall processes traffic that applies to a computer. 
    ///
    /// </summary>
    /// 98325047-c671-4174-8d81-defcd3f03186
    [System.Runtime.InteropServices.Guid("98325047-C671-4174-8D81-DEFCD3F03186")]
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface INetFwPolicy2
    {
        /// <summary>
        /// CurrentProfileTypes has only a getter and returns the active firewall profiles as an int
        /// bit mask.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        int CurrentProfileTypes
        {
            // InternalCall marks the accessor as having no managed body, so each call goes to the
            // underlying COM object.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1)]
            get;
        }
        /// <summary>
        /// Rules comes back as a COM interface pointer wrapped as INetFwRules, the only route shown
        /// here to the individual rules.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        INetFwRules Rules
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispId(7)]
            get;
        }
    }

    /// <summary>Contains information about a firewall rule.
    ///
    /// </summary>
    /// af230d27-baba-4e42-aced-f524f22cfce2
    [System.Runtime.InteropServices.Guid("AF230D27-BABA-4E42-ACED-F524F22CFCE2")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    [System.Runtime.InteropServices.ComImport]
    public interface INetFwRule 
    {
        /// <summary>
        /// Name is marshalled as a BSTR, so each get or set converts between a .NET string and a
        /// COM string.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        string Name 
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispId(1)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
    }

    /// 9c27c8da-189b-4dde-89f7-8b39a316782c
    [System.Runtime.InteropServices.Guid("9C27C8DA-189B-4DDE-89F7-8B39A316782C")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    [System.Runtime.InteropServices.ComImport]
    public interface INetFwRule2 : INetFwRule
    {
        /// <summary>
        /// Name is declared again with the same DispId as in INetFwRule, so code holding an
        /// INetFwRule2 reference binds to this declaration, which hides the inherited one.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispId(1)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(1)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        [System.Runtime.InteropServices.DispId(2)]
        string Description
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispId(2)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(2)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Protocol holds an IP protocol number as an int, for example 6 for TCP or 17 for UDP.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        int Protocol
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(5)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(5)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        /// <summary>
        /// LocalPorts is a string rather than a number so that it can hold several ports, such as
        /// "80,443".
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        string LocalPorts
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispId(6)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(6)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Direction takes NET_FW_RULE_DIRECTION_ below, where inbound is 1 and outbound is 2.
        /// </summary>
        [System.Runtime.InteropServices.DispId(11)]
        NET_FW_RULE_DIRECTION_ Direction
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(11)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(11)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        /// <summary>
        /// With no MarshalAs, this bool crosses the COM boundary as a VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispId(14)]
        bool Enabled
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(14)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(14)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        /// <summary>
        /// Profiles is an int bit mask of the profiles the rule applies to, the same kind of value
        /// CurrentProfileTypes returns.
        /// </summary>
        [System.Runtime.InteropServices.DispId(16)]
        int Profiles
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(16)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispId(16)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
    }

    /// <summary>Represents a collection of firewall rules.
    ///
    /// </summary>
    /// 9c4c6277-5027-441e-afae-ca1f542da009
    [System.Runtime.InteropServices.Guid("9C4C6277-5027-441E-AFAE-CA1F542DA009")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    [System.Runtime.InteropServices.ComImport]
    public interface INetFwRules : System.Collections.IEnumerable
    {
        /// <summary>
        /// Add takes an INetFwRule interface pointer, so an INetFwRule2 object can be passed as it
        /// is, since INetFwRule2 derives from INetFwRule.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        void Add(
            [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            INetFwRule rule);

        /// <summary>
        /// Remove finds the rule by its name string alone, so the value set through Name is what
        /// later removal depends on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        void Remove(
            [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string Name);

        /// <summary>
        /// DispId -4 is the COM id for a collection's enumerator; the custom marshaler wraps the
        /// returned IEnumVARIANT as a .NET IEnumerator, so foreach over INetFwRules yields each
        /// rule as an object that callers cast to INetFwRule or INetFwRule2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// TypeIdentifier with a scope GUID and full name lets the runtime treat this enum as the same
    /// type as the type library's enum, and its values cross the COM boundary as plain ints.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_RULE_DIRECTION_")]
    public enum NET_FW_RULE_DIRECTION_
    {
        NET_FW_RULE_DIR_IN = 1,
        NET_FW_RULE_DIR_OUT,
        /// <summary>
        /// NET_FW_RULE_DIR_MAX follows OUT in the implicit numbering, so its value is 3.
        /// </summary>
        NET_FW_RULE_DIR_MAX
    }

}

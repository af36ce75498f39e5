using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    /// <summary>
    /// A marker kind with no members of its own; no code reads or writes it yet.
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserDefinedTarget : Marker
    {
    }
}

/*
 * Adds no members, so its data contract carries only inherited data.
 */
using System;
using System.Runtime.Serialization;

namespace RalsaZa
{
    [Serializable()]
    [DataContract()]
    public class Holder : ARObject
    {
    }
}

using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace RalsaZa
{
    /// <summary>
    /// Groups products under one user.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Project: BaseClass
{
/// <summary>
/// Stored as a list but exposed as an array: every get returns a new copy, so changing an element
/// of the returned array does not change the project.
/// </summary>
private List<Product> _Products = new List<Product>();
[DataMember]
public Product[] Products
{
    get { return _Products.ToArray(); }
    // The list is replaced by a copy of value, so it needs no initializer (the data-contract
    // serializer skips it); a null value throws and leaves the products as they were.
    set { _Products = new List<Product>(value); }
}

private string _Name;
[DataMember]
public string Name
{
    get { return _Name; }
    set { _Name = value; }
}

private long _UserID;
[DataMember]
public long UserID
{
    get { return _UserID; }
    set { _UserID = value; }
}

private DateTime _Created;
[DataMember]
public DateTime Created
{
    get { return _Created; }
    set { _Created = value; }
}

private DateTime _Modified;
[DataMember]
public DateTime Modified
{
    get { return _Modified; }
    set { _Modified = value; }
}

private long _CurrentRegisteredDevices;
[DataMember]
public long CurrentRegisteredDevices
{
    get { return _CurrentRegisteredDevices; }
    set { _CurrentRegisteredDevices = value; }
}

}
}

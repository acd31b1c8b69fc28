/*
 * Declares shared contracts: a typed read-only value for event data, enums naming cipher and hash
 * algorithm choices, and a logging interface.
 */
namespace PrinoRen{
public interface IEventArgs<T>{T Value{get;}}

}
namespace PrinoRen.Cryptography{
public enum CryptoTypes{encTypeDES,encTypeRC2,encTypeRijndael,encTypeTripleDES}

}
namespace PrinoRen.Cryptography{
public enum HashingTypes{SHA,SHA256,SHA384,SHA512,MD5}

}
namespace PrinoRen.Logging{
/// <summary>
/// The overloads accept a message, a name-value collection, or both together.
/// </summary>
public interface ILogger{void WriteEntry(string message);void WriteEntry(System.Collections.Specialized.NameValueCollection myCol);void WriteEntry(string message,System.Collections.Specialized.NameValueCollection myCol);}

}

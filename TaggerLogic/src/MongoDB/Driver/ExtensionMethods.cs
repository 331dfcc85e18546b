namespace MongoDB.Driver;

using MongoDB.Bson;
using MongoDB.Bson.Serialization.Options;
using System.Linq.Expressions;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Conventions;

public static partial class ExtensionMethods
{
}

namespace MongoDB.Driver;

using MongoDB.Bson;
using MongoDB.Bson.Serialization.Options;
using System.Linq.Expressions;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Conventions;
using 架.Exts.Mongo;
using canning_cs.Utility;

public static partial class ExtensionMethods
{
}

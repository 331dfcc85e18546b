/*
 * Declares an empty static Utility class in the DbTags namespace, which other code imports with
 * using static.
 */
using System.Data.Linq;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using Db;
using MongoDB.Driver;
using MongoDB.Bson;
using canning_cs.Configuration;
using static MongoDB.Driver.Builders<MongoDB.Bson.BsonDocument>;
using DocumentFormat.OpenXml.Office2013.Excel;
using static DbTags.Utility;

namespace DbTags;

public static class Utility
{
}

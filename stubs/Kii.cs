// Stand-in for the Kii Cloud SDK (KiiCorp.Cloud.Storage), here the serial-key (licence) server: a plain
// stand-in that always refuses. Every bucket query finds no object, so no serial key is ever accepted.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace KiiCorp.Cloud.Storage
{
    public static class Kii
    {
        public static KiiBucket Bucket(string bucketName)
        {
            return new KiiBucket(bucketName);
        }
    }

    public delegate void KiiQueryCallback<T>(KiiQueryResult<T> result, Exception exception);

    public class KiiBucket
    {
        private readonly string bucketName;

        public KiiBucket(string bucketName)
        {
            this.bucketName = bucketName;
        }

        public void Query(KiiQuery query, KiiQueryCallback<KiiObject> callback)
        {
            Debug.Log("key server: no object in bucket " + bucketName + " matches");
            callback(new KiiQueryResult<KiiObject>(), null);
        }
    }

    public class KiiClause
    {
        public static KiiClause Equals(string key, object value)
        {
            return new KiiClause();
        }
    }

    public class KiiQuery
    {
        public KiiQuery(KiiClause clause) { }

        public int Limit { get; set; }
    }

    public class KiiQueryResult<T> : List<T> { }

    public class KiiObject
    {
        private readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public string GetString(string key) { return (string)fields[key]; }
        public int GetInt(string key) { return (int)fields[key]; }
    }

    public class KiiUser { }

    public enum Provider { }
}

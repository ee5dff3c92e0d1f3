/*
 * Declares a delegate type taking a KiiUser, a Provider and an Exception.
 */
using System;
using KiiCorp.Cloud.Storage;

namespace KiiCorp.Cloud.Storage.Connector
{
    public delegate void KiiSocialCallback(KiiUser user, Provider provider, Exception exception);
}

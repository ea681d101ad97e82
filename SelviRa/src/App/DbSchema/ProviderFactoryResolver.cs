/*
 * Holds one shared instance, created by the static constructor, that turns a provider invariant
 * name into a DbProviderFactory.
 */
using System;
using System.Data.Common;
using SelviRa.Logger;
namespace App.DbSchema
{
    class ProviderFactoryResolver
    {
        public static ProviderFactoryResolver Instance = null;
        static ProviderFactoryResolver()
        {
            Instance =  new ProviderFactoryResolver();
        }

        private ProviderFactoryResolver()
        {
        }

        public DbProviderFactory CreateDbProviderFactory(string provider)
        {
            try
            {

                    return DbProviderFactories.GetFactory(provider);
            }
            catch (Exception ex)
            {

                // An unregistered name makes GetFactory throw; the error is logged and null is
                // returned.
                LogHelper.WriteLog(ex.Message);
                return null;
            }
        }

    }
}

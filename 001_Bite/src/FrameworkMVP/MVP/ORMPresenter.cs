using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Bite.FrameworkMVP.Infrastructure;
using Ralrorio.Common.Database;

namespace Bite.FrameworkMVP.MVP
{
    /// <summary>
    /// Base of the presenters: finds the implementations of Bite's interfaces (inversion of
    /// control) among the loaded assemblies and holds the repository of T.
    /// </summary>
    public class ORMPresenter<T, TCrudModel> : ObservableObject, IDisposable
    {
        /// <summary>
        /// True only while a designer creates the presenter.
        /// </summary>
        protected readonly bool designMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime;

        public ORMPresenter()
        {
            if( !designMode )
                Repository = GetInterfaceImplementation<IRepository<T>>();
        }

        public IRepository<T> Repository { get; protected set; }

        /// <summary>
        /// Creates the first class of the loaded assemblies that implements I, with args as the
        /// constructor's arguments; null where there is none.
        /// </summary>
        protected I GetInterfaceImplementation<I>( params object[] args ) where I : class
        {
            foreach( var assembly in AppDomain.CurrentDomain.GetAssemblies() ) {
                Type[] types;
                try {
                    types = assembly.GetTypes();
                } catch( ReflectionTypeLoadException ex ) {
                    types = ex.Types.Where( t => t != null ).ToArray();
                }
                var type = types.FirstOrDefault( t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && typeof( I ).IsAssignableFrom( t ) );
                if( type != null )
                    return (I) Activator.CreateInstance( type, args );
            }
            return null;
        }

        protected IFDatabase GetDatabase()
        {
            return GetInterfaceImplementation<IFDatabase>();
        }

        public virtual void Dispose()
        {
            if( Repository != null )
                Repository.Dispose();
        }
    }
}

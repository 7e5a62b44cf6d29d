using CyviDor.Model.Impl.Common;
using CyviDor.Model.Impl.Obj;
using CyviDor.Model.Impl.Xml;
using LoggerLibrary;
using System.Collections.Generic;

namespace CyviDor.Model.Impl
{
    /// <summary>
    /// Provides one cached {@link InternalModelHandler} instance per model element factory type.
    /// </summary>
    public static class ModelHandlerProvider
    {
        /// <summary>
        /// One handler per factory type, kept for the life of the process; ResetModelHandler does
        /// not clear this cache.
        /// </summary>
        private static Dictionary<ModelElementFactoryType, IModelHandler> modelModifiers = new Dictionary<ModelElementFactoryType, IModelHandler>();
        private static object syncObj = new object();
        private static InternalModelHandler modelHandler;

        /// <summary>
        /// Returns the cached model handler for the specified factory type, creating it on first use, ensuring
        /// synchronized access to the handler cache.
        /// </summary>
        /// <param name="modelElementFactoryType">model factory type</param>
        /// <returns>a {@link IModelHandler} instance</returns>
        public static IModelHandler GetModelHandlerImpl(ModelElementFactoryType modelElementFactoryType)
        {
            // No "Finish" entry is logged on any path of this method.
            ActionLogger.GetInstance.Log("CyviDor", "ModelHandlerProvider", "GetModelHandlerImpl", "Begin");
            lock (syncObj)
            {
                // The shared field is cleared under the lock so that a cache hit never returns the
                // handler built for another type.
                modelHandler = null;

                // Once a type has been cached, the same instance is returned every time, so each
                // handler is shared by all callers.
                if (modelModifiers.ContainsKey(modelElementFactoryType)) return modelModifiers[modelElementFactoryType];

                // A factory type with no case leaves modelHandler null, so null is returned and
                // nothing is cached.
                switch (modelElementFactoryType)
                {
                    case ModelElementFactoryType.Xml:
                        modelHandler = new InternalModelHandler(Xml.ModelElementFactory.INSTANCE);
                        break;
                    case ModelElementFactoryType.Obj:
                        modelHandler = new InternalModelHandler(Obj.ModelElementFactory.INSTANCE);
                        break;
                }

                if (modelHandler != null)
                    modelModifiers.Add(modelElementFactoryType, modelHandler);

                return modelHandler;
            }
        }

        /// <summary>
        /// Resets the current Model Handler instance.
        /// </summary>
        public static void ResetModelHandler()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelHandlerProvider", "ResetModelHandler", "Begin");
            // Clears only the shared field under the lock; the next GetModelHandlerImpl call
            // still returns the cached handler.
            lock (syncObj)
            {
                modelHandler = null;
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelHandlerProvider", "ResetModelHandler", "Finish");
        }
    }
}

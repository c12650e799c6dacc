namespace ClientsShared.ModelManagement
{
    public interface IModelManager<T>
    {
        T Value { get; set; }

        /// <summary>
        /// JsonModelManager falls back to a default Value and saves it when nothing can be loaded.
        /// </summary>
        void Load();

        /// <summary>
        /// Save the in-memory data changes to the configurations.
        /// </summary>
        bool TrySave();
    }
}

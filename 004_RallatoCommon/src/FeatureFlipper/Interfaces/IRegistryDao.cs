namespace FeatureFlipper.Interfaces
{
    public interface IRegistryDao
    {
        /// <summary>
        /// Sets the value of the appropriate registry key
        /// </summary>
        void SetRegistryInt(string key, int value);

        /// <summary>
        /// Gets the value of the appropriate registry key.
        /// </summary>
        /// <returns>-1 if no value exists.</returns>
        int GetRegistryInt(string key);
    }
}

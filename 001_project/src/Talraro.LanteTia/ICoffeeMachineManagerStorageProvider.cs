namespace Talraro.LanteTia
{
    /// <summary>
    /// Stores the configuration of a <see cref="CoffeeMachineManager{T}"/>
    /// </summary>
    public interface ICoffeeMachineManagerStorageProvider
    {
        void SaveConfiguration(string configuration);

        string LoadConfiguration();
    }
}

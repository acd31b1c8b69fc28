/*
 * Creating an instance initializes the product license provider and does nothing else.
 */
using Licensing;

internal class ILLicenseModule
{
    public ILLicenseModule()
    {
        ProductLicenseProvider.Initialize();
    }
}

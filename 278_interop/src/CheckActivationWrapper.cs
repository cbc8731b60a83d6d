/*
 * Passes the activation check and the must-install-updates check through to ActivationFuncs and
 * returns their int results unchanged.
 */
using Rallato.Activation;
using Rallato.Shared;

public class CheckActivationWrapper
{
    public int CheckActivation()
    {
        return ActivationFuncs.CheckActivation();
    }

    public int CheckMustInstallUpdates()
    {
        return ActivationFuncs.CheckMustInstallUpdates();
    }
}

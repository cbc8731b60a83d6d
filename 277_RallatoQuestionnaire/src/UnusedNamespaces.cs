// QSetupForm names this namespace in a using directive but uses no type from it; no part defines it.
namespace Rallato.Common.Print { }

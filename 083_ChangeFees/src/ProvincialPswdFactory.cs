using Rallato.Common.Forms;
using Brivino.Core;


namespace ChangeFees
{
    class ProvincialPswdFactory : IFactory<ProvincialPswdController>
    {

        public ProvincialPswdController Make()
        {
            return new ProvincialPswdController(new ProvincialPasswordWindow(), new MessageProvider());
        }
    } // END of ProvincialPswdFactory Class

} // END of ChangeFees namespace

/*
 * Plain data holder for a broker's id, company name, address and Windows-service-install flag,
 * with no logic beyond get and set.
 */
namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
	/// <summary>
	/// Properties of a broker.
	/// </summary>
    public class BrokerProperties
    {
    	#region Members

    	/// <summary>
    	/// Strings start as empty rather than null, so an unset property reads as "" and the flag
    	/// reads as false.
    	/// </summary>
    	private string id = string.Empty;
        private string companyName = string.Empty;
        private string address = string.Empty;
        private bool isWindowsServiceInstall = false;

    	#endregion

    	#region Properties

    	public string Id
    	{
			get { return id; }
			set { id = value; }
    	}

    	public string CompanyName
    	{
			get { return companyName; }
    		set { companyName = value; }
    	}

    	public string Address
    	{
			get { return address;
			}
    		set { address = value;
    		}
    	}

    	public bool IsWindowsServiceInstall
    	{
			get { return isWindowsServiceInstall; }
    		set { isWindowsServiceInstall = value; }
    	}

    	#endregion
    }
}

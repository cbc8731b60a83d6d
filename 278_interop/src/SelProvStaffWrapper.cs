using Rallato.Shared;
using Rallato.Controls;
using Rallato.Shared.Forms;

public class SelProvStaffWrapper
{
}

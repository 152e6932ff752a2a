using System.Linq.Expressions;

using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;

namespace MyApp.Creditors.StdFormPlugin.Components;

public partial class CreditorForm : CreditorFormBase
{

}

/*
 * Serves the creditor form page and decides, before the first render, whether the form adds,
 * updates or clones a creditor. The base class sets FormAction from the route Id and the clone
 * query value. The page then renders a toast host and CreditorForm, passing both values, in
 * interactive server mode without prerendering.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using MyApp.BlazorComponents.AdsToast;
using MyApp.Creditors.StdFormPlugin.Components;
using MyApp.Creditors.StdSharedPlugin.State;
using MyApp.Common.Enums;
using Microsoft.AspNetCore.Authorization;

namespace MyApp.Creditors.StdFormPlugin.Pages
{
    public class CreditorFormViewBase : ComponentBase
    {

        [Inject] public NavigationManager NavigationManager { set; get; }

        [Inject]
        public ICreditorGridPageState PageStatus { set; get; }

        [Parameter]
        public Guid Id { get; set; }

        public FormAction FormAction { set; get; }

        public bool Skeleton = false;

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            // An empty Guid means the route without an Id was used, so the form starts blank for a
            // new creditor.
            if (Guid.Empty == Id)
                FormAction = FormAction.Add;
            else
            {
                var uri = NavigationManager.ToAbsoluteUri(NavigationManager.Uri);

                // Only a clone value that parses as true selects Clone, e.g.
                // /creditor_form/{id}?clone=true; clone=false or no clone key leaves Update.
                if (QueryHelpers.ParseQuery(uri.Query).TryGetValue("clone", out var _clone))
                    FormAction = Convert.ToBoolean(_clone) ? FormAction.Clone : FormAction.Update;
                else
                    FormAction = FormAction.Update;
            }

        }
    }

    [Authorize(Roles = "Admin,User,Administracio")]
    [Route("/creditor_form/")]
    [Route("/creditor_form/{Id:guid}")]
    [InteractiveServerMode]
    public class CreditorFormView : CreditorFormViewBase
    {
        /// <summary>
        /// The sequence numbers 0 to 4 stay constant so the renderer can match frames between
        /// renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<title>Manteniment Creditors Plugin</title>");

            builder.OpenComponent<AdsToast>(1);
            builder.CloseComponent();

            builder.OpenComponent<CreditorForm>(2);
            builder.AddComponentParameter(3, "Id", Id);
            builder.AddComponentParameter(4, "FormAction", FormAction);
            builder.CloseComponent();
        }

        private sealed class InteractiveServerModeAttribute : RenderModeAttribute
        {
            public override IComponentRenderMode Mode => new InteractiveServerRenderMode(false);
        }
    }
}

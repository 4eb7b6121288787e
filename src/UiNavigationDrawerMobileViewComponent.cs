/*
 * Renders the mobile navigation drawer from a JSON-serialized UiNavigationViewModel. It uses the
 * Razor view named by the model's UiNavigationDrawerMobile field, which UiNavigationViewComponent
 * fills from module config, or a default view when that field is empty.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;

namespace GALREVAN.PortalModules.UiNavigation.Components
{
    using System;

    using Base.Business;

    using GALREVAN.Framework.MvcModules;

    using UiNavigation.Models;

    using Weikio.PluginFramework.Abstractions;

    public class UiNavigationDrawerMobileViewComponent : BaseModuleComponent
    {
        public UiNavigationDrawerMobileViewComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog, IPortalSettingService portalSettingService, TenantSettings tenantSetting) : base(serviceProvider, pluginCatalog, portalSettingService, tenantSetting)
        {
        }

        public async override Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var module = JsonConvert.DeserializeObject<UiNavigationViewModel>(moduleViewModel);

            // An empty or null name falls back to UiNavigationDrawerMobile.cshtml, while a name
            // such as Compact becomes Compact.cshtml, resolved by GetViewPath under the
            // UiNavigation module.
            var viewPath = GetViewPath(module, "UiNavigation", !string.IsNullOrEmpty(module.UiNavigationDrawerMobile) ? module.UiNavigationDrawerMobile + ".cshtml" : "UiNavigationDrawerMobile.cshtml");

            return View(viewPath,module);
        }
    }
}

// Stand-in for the portal framework and plug-in abstractions that the navigation module builds
// against: only what the module calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.WidgetMng.Entities;

namespace Weikio.PluginFramework.Abstractions
{
    /// <summary>
    /// Declares no members here, unlike the Weikio plug-in framework's IPluginCatalog, which has
    /// members to initialize the catalog and get its plug-ins, so any class satisfies it, even an
    /// empty one.
    /// </summary>
    public interface IPluginCatalog
    {
    }
}

namespace GALREVAN.PortalModules.Base.Business
{
    public interface IPortalSettingService
    {
        Task<object> GetPortalSettingAsync(Guid applicationId);
    }
}

namespace GALREVAN.PortalMng.Business
{
    public interface IPortalCategoryService
    {
        Task<CategoryModel> FindCategoryByCodeAsync(Guid applicationId, string code);
    }
}

namespace GALREVAN.PortalNewsMng.Business
{
    public interface INavigationPortalService
    {
        Task<IEnumerable<PortalNavigationEntity>> GetNavigationsAsync(Guid applicationId, string navigationGroupCode);

        Task<PortalNavigationEntity> GetNavigationByCodeAsync(Guid applicationId, string code);
    }
}

namespace GALREVAN.PortalMng.Business.Models
{
    public class WebPortalSetting
    {
        public string HomePageUrl { get; set; }
    }
}

namespace GALREVAN.NewsMng.Business.Models
{
    public class CategoryModel
    {
        public string Code { get; set; }
        public string CompleteCode { get; set; }
    }
}

namespace GALREVAN.WidgetMng.Entities
{
    public class PortalNavigationEntity
    {
        public int Id { get; set; }
        public int? ParentId { get; set; }
        public string NavigationGroupCode { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public int Order { get; set; }
    }
}

namespace GALREVAN.Framework.MvcModules
{
    using Weikio.PluginFramework.Abstractions;

    public class TenantSettings
    {
        public Guid ApplicationId { get; set; }
    }

    public class ModuleViewModel
    {
        public Dictionary<string, string> ModuleConfig { get; set; }
    }

    public abstract class BaseModuleComponent : ViewComponent
    {
        private readonly IPortalSettingService _portalSettingService;
        private readonly TenantSettings _tenantSetting;

        protected BaseModuleComponent(IServiceProvider serviceProvider, IPluginCatalog pluginCatalog, IPortalSettingService portalSettingService, TenantSettings tenantSetting)
        {
            _portalSettingService = portalSettingService;
            _tenantSetting = tenantSetting;
        }

        public abstract Task<IViewComponentResult> InvokeAsync(string moduleViewModel);

        protected Guid GetApplicationId()
        {
            return _tenantSetting.ApplicationId;
        }

        protected Task<ModuleViewModel> Process(string moduleViewModel)
        {
            return Task.FromResult(JsonConvert.DeserializeObject<ModuleViewModel>(moduleViewModel));
        }

        protected async Task<object> GetPortalSetting()
        {
            return await _portalSettingService.GetPortalSettingAsync(GetApplicationId());
        }

        protected string GetMetaFieldValue(Dictionary<string, string> moduleConfig, string name, string defaultValue)
        {
            return moduleConfig != null && moduleConfig.TryGetValue(name, out var value) ? value : defaultValue;
        }

        protected string GetViewPath(object module, string moduleName, string viewName)
        {
            return $"~/Views/{moduleName}/{viewName}";
        }
    }
}

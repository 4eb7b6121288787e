// Stand-in for the portal that loads the navigation module: it hands the module its services, serves
// their data from appsettings.json and renders the module at / with the "Module" section as config.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using GALREVAN.Framework.MvcModules;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalMng.Business;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalNewsMng.Business;
using GALREVAN.WidgetMng.Entities;
using Weikio.PluginFramework.Abstractions;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllersWithViews();
builder.Services.AddSingleton(builder.Configuration.GetSection("Tenant").Get<TenantSettings>());
builder.Services.AddSingleton<IPluginCatalog, PluginCatalog>();
var portalServices = new PortalServices(builder.Configuration);
builder.Services.AddSingleton<INavigationPortalService>(portalServices);
builder.Services.AddSingleton<IPortalCategoryService>(portalServices);
builder.Services.AddSingleton<IPortalSettingService>(portalServices);
var app = builder.Build();
app.MapDefaultControllerRoute();
app.Run();

public class HomeController : Controller
{
    private readonly IConfiguration _configuration;

    public HomeController(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    public IActionResult Index()
    {
        var module = _configuration.GetSection("Module").Get<ModuleViewModel>();
        return ViewComponent("UiNavigation", new { moduleViewModel = JsonConvert.SerializeObject(module) });
    }
}

public class PluginCatalog : IPluginCatalog
{
}

public class PortalServices : INavigationPortalService, IPortalCategoryService, IPortalSettingService
{
    private readonly IConfiguration _configuration;

    public PortalServices(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    public Task<IEnumerable<PortalNavigationEntity>> GetNavigationsAsync(Guid applicationId, string navigationGroupCode)
    {
        return Task.FromResult(Navigations().Where(x => x.NavigationGroupCode == navigationGroupCode));
    }

    public Task<PortalNavigationEntity> GetNavigationByCodeAsync(Guid applicationId, string code)
    {
        return Task.FromResult(Navigations().FirstOrDefault(x => x.Code == code));
    }

    public Task<CategoryModel> FindCategoryByCodeAsync(Guid applicationId, string code)
    {
        var categories = _configuration.GetSection("Portal:Categories").Get<List<CategoryModel>>();
        return Task.FromResult(categories.FirstOrDefault(x => x.Code == code));
    }

    public Task<object> GetPortalSettingAsync(Guid applicationId)
    {
        return Task.FromResult<object>(_configuration.GetSection("Portal:Setting").Get<WebPortalSetting>());
    }

    private List<PortalNavigationEntity> Navigations()
    {
        return _configuration.GetSection("Portal:Navigations").Get<List<PortalNavigationEntity>>();
    }
}

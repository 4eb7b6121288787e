/*
 * Builds the model for the main navigation menu and renders it. It reads the current category from
 * the query string, loads the navigation group named in module config, picks which entries form
 * the main nav, and renders the Razor view named by the Style setting. Every setting is read with
 * GetMetaFieldValue from the config that Process returns, so Process must run before any setting
 * is read. Navigation entries come from INavigationPortalService and category data from
 * IPortalCategoryService, and both are scoped by GetApplicationId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.PortalModules.Base.Business;
using GALREVAN.PortalModules.UiNavigation.Models;
using Weikio.PluginFramework.Abstractions;
using GALREVAN.PortalMng.Business;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.PortalNewsMng.Business;
using GALREVAN.Framework.MvcModules;
using GALREVAN.WidgetMng.Entities;

namespace GALREVAN.PortalModules.UiNavigation.Components
{
    public class UiNavigationViewComponent : BaseModuleComponent
    {
        private readonly INavigationPortalService _navigationService;
        private readonly IPortalCategoryService _portalCategoryService;
        public UiNavigationViewComponent(INavigationPortalService navigationService,IPortalCategoryService portalCategoryService,IServiceProvider serviceProvider, IPluginCatalog pluginCatalog,
            IPortalSettingService portalSettingService,TenantSettings tenantSetting) : base(serviceProvider,  pluginCatalog, portalSettingService,tenantSetting)
        {
            _navigationService = navigationService;
            _portalCategoryService = portalCategoryService;
        }
        public async override Task<IViewComponentResult> InvokeAsync(string moduleViewModel)
        {
            var categoryCode = Request.Query["categoryCode"];
            var catDetail = await _portalCategoryService.FindCategoryByCodeAsync(GetApplicationId(), categoryCode);
            // CompleteCode is split on slashes and only its first segment is kept as the top-level
            // category, so "news/world" gives "news". An unknown or missing code leaves
            // mainCategoryCode empty.
            var listCategory = catDetail != null ? catDetail.CompleteCode.Split("/").ToList()
                :new List<string>();
            string mainCategoryCode = listCategory.Count > 0 ? listCategory[0] : string.Empty;
            var viewModel = await Process(moduleViewModel);
            var portalSetting = await GetPortalSetting() as WebPortalSetting;
            string navigationGroupCode = GetMetaFieldValue(viewModel.ModuleConfig, "NavGroupCode", "");
            string style = GetMetaFieldValue(viewModel.ModuleConfig, "Style", "");
            // An empty ViPageUrl or EnPageUrl setting falls back to a fixed default address for
            // the matching language's page.
            string viPageUrl = string.IsNullOrEmpty(GetMetaFieldValue(viewModel.ModuleConfig, "ViPageUrl", "")) ?
                "https://beta.newsportal.example/" : GetMetaFieldValue(viewModel.ModuleConfig, "ViPageUrl", "");
            string enPageUrl = string.IsNullOrEmpty(GetMetaFieldValue(viewModel.ModuleConfig, "EnPageUrl", "")) ?
                "https://enbeta.newsportal.example/" : GetMetaFieldValue(viewModel.ModuleConfig, "EnPageUrl", "");
            string mainNavs = GetMetaFieldValue(viewModel.ModuleConfig, "MainNavs", "");
            List<string> listCodeMainNav = new List<string>();
            // MainNavs is a comma-separated list of navigation codes. Empty items are dropped and
            // each code is trimmed, so "a, b,,c" yields a, b and c.
            if (!string.IsNullOrEmpty(mainNavs)) {
                var listMainNavPreTrim = mainNavs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var mainNavCode in listMainNavPreTrim) {
                    listCodeMainNav.Add(mainNavCode.Trim());
                }
            }

			//CenterMainNav
			var centerMainNav = GetMetaFieldValue(viewModel.ModuleConfig, "CenterMainNav", "") ?? "false";
			//HideIconList
			var hideIconList = GetMetaFieldValue(viewModel.ModuleConfig, "HideIconList", "") ?? "false";
			bool useCenterMainNav = false;
			// A blank setting leaves its flag false. Any other text goes to Convert.ToBoolean,
			// which accepts only true or false in any letter case and throws FormatException
			// otherwise.
			if (!string.IsNullOrEmpty(centerMainNav))
			{
				useCenterMainNav = Convert.ToBoolean(centerMainNav);
			}
			bool shouldHideIconList = false;
			if (!string.IsNullOrEmpty(hideIconList))
			{
				shouldHideIconList = Convert.ToBoolean(hideIconList);
			}
			string numberOfMainNavTmp = GetMetaFieldValue(viewModel.ModuleConfig, "NumberOfMainNav", "");

			var navigations = await _navigationService.GetNavigationsAsync(GetApplicationId(), navigationGroupCode);
            var portalNavigationEntities = navigations as PortalNavigationEntity[] ?? navigations.ToArray();
            // Root entries, those with no ParentId, are sorted by Order. They become the view
            // model's ListNavigation and the default main nav.
            var menuParents = portalNavigationEntities.Where(x => !x.ParentId.HasValue).OrderBy(x => x.Order).ToList();
            var listMainNav = new List<PortalNavigationEntity>();
            // When codes are configured, each code is fetched separately so the main nav keeps the
            // configured order instead of Order. Codes that find no entry are skipped, and a
            // repeated code adds its entry again.
            if (listCodeMainNav.Any()) {
                foreach(var mainNavCode in listCodeMainNav) {
                    // Lấy nội dung main nav theo đúng thứ tự của các mã code
                    var mainNavNew = await _navigationService.GetNavigationByCodeAsync(GetApplicationId(), mainNavCode);
                    if (mainNavNew != null) {
                        listMainNav.Add(mainNavNew);
                    }
                }

            } else {
                listMainNav = menuParents;
			}
            // NumberOfMainNav defaults to the main nav count and is capped at that count, so 8
            // with five entries gives 5. Non-numeric text makes int.Parse throw.
            int numberOfMainNav = !string.IsNullOrEmpty(numberOfMainNavTmp) ? int.Parse(numberOfMainNavTmp) : listMainNav.Count;
            if (numberOfMainNav > listMainNav.Count)
            {
                numberOfMainNav = listMainNav.Count;
            }

            string uiNavigationDrawerMobile = GetMetaFieldValue(viewModel.ModuleConfig, "UiNavigationDrawerMobile", "");
            // MenuList carries every entry of the group, children included, while ListNavigation
            // holds only the roots.
            var uiNavigationViewModel = new UiNavigationViewModel()
            {
                HomePageUrl = portalSetting.HomePageUrl,
                ModuleViewModels = viewModel,
                ListNavigation = menuParents, 
                MenuList = portalNavigationEntities.ToList(),
                ListMainNavigation = listMainNav,
                NumberOfMainNav = numberOfMainNav,
                PortalSetting = portalSetting,
                HideIconList = shouldHideIconList,
                UseCenterMainNav = useCenterMainNav,
                ViPageUrl = viPageUrl,
                EnPageUrl = enPageUrl,
                UiNavigationDrawerMobile = uiNavigationDrawerMobile,
                CategoryCode = mainCategoryCode
            };

			// When no Style is configured, the UiMainNavigation view is used.
			if (string.IsNullOrEmpty(style))
			{
				style = "UiMainNavigation";
			}
			
			var viewPath = GetViewPath(viewModel, "UiNavigation", style + ".cshtml");

			return View(viewPath, uiNavigationViewModel);
        }
    }
}

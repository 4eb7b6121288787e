/*
 * Plain property bag with no logic, holding what a navigation view needs: page and language URLs,
 * lists of navigation entities, the module's config object, portal settings and layout switches,
 * each null, zero or false until set.
 */
using System.Collections.Generic;
using GALREVAN.Framework.MvcModules;
using GALREVAN.PortalMng.Business.Models;
using GALREVAN.WidgetMng.Entities;

namespace GALREVAN.PortalModules.UiNavigation.Models
{
    public class UiNavigationViewModel
    {
        public string HomePageUrl { get; set; }
        /// <summary>
        /// Holds one ModuleViewModel, not a collection, despite the plural name.
        /// </summary>
        public ModuleViewModel ModuleViewModels { get; set; }
        public List<PortalNavigationEntity> ListNavigation { get; set; }
        public List<PortalNavigationEntity> MenuList { get; set; }
        public List<PortalNavigationEntity> ListMainNavigation { get; set; }
        public int NumberOfMainNav { get; set; }
        public WebPortalSetting PortalSetting { get; set; }
        public bool HideIconList { get; set; }
        public bool UseCenterMainNav { get; set; }
        public string ViPageUrl { get; set; }
        public string EnPageUrl { get; set; }
        public string UiNavigationDrawerMobile { get; set; }
        public string CategoryCode { get; set; }
    }
}

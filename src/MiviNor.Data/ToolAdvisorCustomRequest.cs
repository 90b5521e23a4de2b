/*
 * Builds a custom-tool configuration request for a tool advisor feature: the constructor stores
 * the feature id, units and a set of string-pair parameters and fixes the URL start and end parts.
 * GetCustomToolWebUrl first fills the parameter-to-default map by running the base defaults and
 * then appending every supplied pair, and only then asks ConstructWebUrl for the result. The
 * supplied pairs are checked for null only at that point, not when the request is created.
 */
using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.Provider;

namespace MiviNor.Data
{
    /// <summary>
    /// Adds a feature id, units and caller-supplied parameter pairs on top of a catalog custom tool
    /// request.
    /// </summary>
    public class ToolAdvisorCustomRequest : CatalogCustomToolRequest, IToolAdvisorCustomToolRequest
    {
        /// <summary>
        /// Set once by the constructor; nothing else in this class changes it.
        /// </summary>
        public int FeatureId { get; private set; }

        /// <summary>
        /// Taken from the constructor's unit argument.
        /// </summary>
        public Units Units { get; private set; }

        /// <summary>
        /// Pairs appended to the default parameter map; may be null until GetVcParamToDefaultValue
        /// runs, which then throws.
        /// </summary>
        public IEnumerable<IStringPair> CustomToolConfigParameterValues { get; private set; }


        /// <summary>
        /// dataProvider, job, userName and password are optional and default to null; they are
        /// passed to the base in the order userName, password, job, which differs from the order
        /// here. The fixed 0, "0", 0 and trailing 0 arguments fill base values this request does
        /// not take from its caller.
        /// </summary>
        public ToolAdvisorCustomRequest(int featureId, IEnumerable<IStringPair> customToolConfigParameterValues ,UserCustomToolType toolType, UserCustomToolConfigMode customToolConfigMode, Units unit, Brand brand, ICustomSolutionDataProvider dataProvider = null, IJob job = null, string userName = null, string password = null)
            : base(toolType, customToolConfigMode, 0, "0", 0, brand, dataProvider, userName, password, job, 0)
        {
            FeatureId = featureId;
            // Stored as given, without checking; a null sequence is accepted here and only
            // rejected later.
            CustomToolConfigParameterValues = customToolConfigParameterValues;
            Units = unit;
            // Fixed query-string prefix of URL-encoded name=value pairs separated by '&'; it holds
            // no per-request values, so every instance gets the same start whatever its featureId
            // or parameter pairs.
            WebUrlStart = "parameterNaming=BAPI-CRM&ipcScenario=CRM&caller=erpordermaintain&callermessage=&scenario.xcm=KD&productIdERP=CSSCDRILL&productType=&product_logsys=&language=&kbId=1+&kbName=CSSCDRILL&kbVersion=CONFIGAIR&kbLogsys=D11CLNT120&kbProfile=CSSCDRILL&kbDate=&uiname=CSSCDRILL&ipc.dispatcher=false&ipc.host=&ipc.port=&ipc.client=120&ipc.session=&structure.hookurl=http%3A%2F%2Flocalhost:53905%2FMiviNorDummy&DOCUMENTID=&ITEMID=&documentCurrencyUnit=USD&localCurrencyUnit=USD&salesOrganisation=1101&distributionChannel=02&salesQuantityUnit=PC&salesQuantityValue=1.000&salesQuantityValueInternal=1.000&departureCountry=US&pricingDate=&procedureName=&pricingRelevant=T&pricingApplication=V&pricingUsage=A&behavior.display=F&r3Value=Y&SPC_ERROR_CODE=&use_callback=T&CONTEXT-NAME%5B1%5D=VBAK-VBELN&CONTEXT-VALUE%5B1%5D=&CONTEXT-NAME%5B2%5D=VBAK-AUART&CONTEXT-VALUE%5B2%5D=ZQT&CONTEXT-NAME%5B3%5D=VBAK-ERDAT&CONTEXT-VALUE%5B3%5D=&CONTEXT-NAME%5B4%5D=VBAK-AUDAT&CONTEXT-VALUE%5B4%5D=&CONTEXT-NAME%5B5%5D=VBAK-KUNNR&CONTEXT-VALUE%5B5%5D=70066006&CONTEXT-NAME%5B6%5D=VBAK-VKORG&CONTEXT-VALUE%5B6%5D=1101&CONTEXT-NAME%5B7%5D=VBAK-VTWEG&CONTEXT-VALUE%5B7%5D=01&CONTEXT-NAME%5B8%5D=VBAK-AEDAT&CONTEXT-VALUE%5B8%5D=&CONTEXT-NAME%5B9%5D=VBAK-WAERK&CONTEXT-VALUE%5B9%5D=USD&CONTEXT-NAME%5B10%5D=VBAK-KVGR1&CONTEXT-VALUE%5B10%5D=&CONTEXT-NAME%5B11%5D=VBAK-KVGR2&CONTEXT-VALUE%5B11%5D=&CONTEXT-NAME%5B12%5D=VBAK-KVGR3&CONTEXT-VALUE%5B12%5D=&CONTEXT-NAME%5B13%5D=VBAK-KVGR4&CONTEXT-VALUE%5B13%5D=&CONTEXT-NAME%5B14%5D=VBAK-KVGR5&CONTEXT-VALUE%5B14%5D=&CONTEXT-NAME%5B15%5D=VBAK-SPART&CONTEXT-VALUE%5B15%5D=04&CONTEXT-NAME%5B16%5D=VBAK-KALSM&CONTEXT-VALUE%5B16%5D=&CONTEXT-NAME%5B17%5D=VBAK-VDATU&CONTEXT-VALUE%5B17%5D=&CONTEXT-NAME%5B18%5D=VBAK-VKGRP&CONTEXT-VALUE%5B18%5D=&CONTEXT-NAME%5B19%5D=VBAK-AWAHR&CONTEXT-VALUE%5B19%5D=&CONTEXT-NAME%5B20%5D=VBAK-VSBED&CONTEXT-VALUE%5B20%5D=&CONTEXT-NAME%5B21%5D=VBAK-STCEG_L&CONTEXT-VALUE%5B21%5D=&CONTEXT-NAME%5B22%5D=VBAK-ANGDT&CONTEXT-VALUE%5B22%5D=&CONTEXT-NAME%5B23%5D=VBAK-VBTYP&CONTEXT-VALUE%5B23%5D=&CONTEXT-NAME%5B24%5D=VBAP-VBELN&CONTEXT-VALUE%5B24%5D=&CONTEXT-NAME%5B25%5D=VBAP-MATWA&CONTEXT-VALUE%5B25%5D=CSSCDRILL&CONTEXT-NAME%5B26%5D=VBAP-ARKTX&CONTEXT-VALUE%5B26%5D=Custom+Solutions+Endmill&CONTEXT-NAME%5B27%5D=VBAP-PSTYV&CONTEXT-VALUE%5B27%5D=&CONTEXT-NAME%5B28%5D=VBAP-ERDAT&CONTEXT-VALUE%5B28%5D=&CONTEXT-NAME%5B29%5D=VBAP-UMVKZ&CONTEXT-VALUE%5B29%5D=&CONTEXT-NAME%5B30%5D=VBAP-UMVKN&CONTEXT-VALUE%5B30%5D=&CONTEXT-NAME%5B31%5D=VBAP-VRKME&CONTEXT-VALUE%5B31%5D=&CONTEXT-NAME%5B32%5D=VBAP-MEINS&CONTEXT-VALUE%5B32%5D=&CONTEXT-NAME%5B33%5D=VBAP-BRGEW&CONTEXT-VALUE%5B33%5D=&CONTEXT-NAME%5B34%5D=VBAP-NTGEW&CONTEXT-VALUE%5B34%5D=&CONTEXT-NAME%5B35%5D=VBAP-GEWEI&CONTEXT-VALUE%5B35%5D=&CONTEXT-NAME%5B36%5D=VBAP-VOLUM&CONTEXT-VALUE%5B36%5D=&CONTEXT-NAME%5B37%5D=VBAP-VOLEH&CONTEXT-VALUE%5B37%5D=&CONTEXT-NAME%5B38%5D=VBAP-MVGR1&CONTEXT-VALUE%5B38%5D=&CONTEXT-NAME%5B39%5D=VBAP-MVGR2&CONTEXT-VALUE%5B39%5D=&CONTEXT-NAME%5B40%5D=VBAP-MVGR3&CONTEXT-VALUE%5B40%5D=&CONTEXT-NAME%5B41%5D=VBAP-MVGR4&CONTEXT-VALUE%5B41%5D=&CONTEXT-NAME%5B42%5D=VBAP-MVGR5&CONTEXT-VALUE%5B42%5D=&CONTEXT-NAME%5B43%5D=VBAP-AWAHR&CONTEXT-VALUE%5B43%5D=&CONTEXT-NAME%5B44%5D=VBAP-KWMENG&CONTEXT-VALUE%5B44%5D=1.000&CONTEXT-NAME%5B45%5D=VBAP-AEDAT&CONTEXT-VALUE%5B45%5D=&CONTEXT-NAME%5B46%5D=VBAP-LPRIO&CONTEXT-VALUE%5B46%5D=&CONTEXT-NAME%5B47%5D=VBAP-PMATN&CONTEXT-VALUE%5B47%5D=&CONTEXT-NAME%5B48%5D=VBAP-PRODH&CONTEXT-VALUE%5B48%5D=&CONTEXT-NAME%5B49%5D=VBAP-MATNR&CONTEXT-VALUE%5B49%5D=CSSCDRILL&CONTEXT-NAME%5B50%5D=VBAP-UMZIN&CONTEXT-VALUE%5B50%5D=&CONTEXT-NAME%5B51%5D=VBAP-UMZIZ&CONTEXT-VALUE%5B51%5D=&CONTEXT-NAME%5B52%5D=VBAP-VSTEL&CONTEXT-VALUE%5B52%5D=&CONTEXT-NAME%5B53%5D=VBAP-ZMENG&CONTEXT-VALUE%5B53%5D=&CONTEXT-NAME%5B54%5D=VBAP-ZIEME&CONTEXT-VALUE%5B54%5D=&CONTEXT-NAME%5B55%5D=VBAP-WERKS&CONTEXT-VALUE%5B55%5D=&CONTEXT-NAME%5B56%5D=MAEPV-MATNR&CONTEXT-VALUE%5B56%5D=CSSCDRILL&CONTEXT-NAME%5B57%5D=MAEPV-WZEIT&CONTEXT-VALUE%5B57%5D=&CONTEXT-NAME%5B58%5D=MAEPV-STDPD&CONTEXT-VALUE%5B58%5D=&CONTEXT-NAME%5B59%5D=MAEPV-DZEIT&CONTEXT-VALUE%5B59%5D=&CONTEXT-NAME%5B60%5D=MAAPV-ARKTX&CONTEXT-VALUE%5B60%5D=Custom+Solutions+Endmill&CONTEXT-NAME%5B61%5D=MAAPV-BRGEW&CONTEXT-VALUE%5B61%5D=&CONTEXT-NAME%5B62%5D=MAAPV-MATNR&CONTEXT-VALUE%5B62%5D=CSSCDRILL&CONTEXT-NAME%5B63%5D=MAAPV-NTGEW&CONTEXT-VALUE%5B63%5D=&CONTEXT-NAME%5B64%5D=MAAPV-PMATN&CONTEXT-VALUE%5B64%5D=&CONTEXT-NAME%5B65%5D=MAAPV-VOLUM&CONTEXT-VALUE%5B65%5D=&CONTEXT-NAME%5B66%5D=MAAPV-VOLEH&CONTEXT-VALUE%5B66%5D=&CONTEXT-NAME%5B67%5D=MAAPV-GEWEI&CONTEXT-VALUE%5B67%5D=&CONTEXT-NAME%5B68%5D=MAAPV-MTART&CONTEXT-VALUE%5B68%5D=&CONTEXT-NAME%5B69%5D=MAAPV-DWERK&CONTEXT-VALUE%5B69%5D=&CONTEXT-NAME%5B70%5D=VBKD-PRSDT&CONTEXT-VALUE%5B70%5D=&CONTEXT-NAME%5B71%5D=VBKD-ZTERM&CONTEXT-VALUE%5B71%5D=&CONTEXT-NAME%5B72%5D=VBKD-IHREZ&CONTEXT-VALUE%5B72%5D=&CONTEXT-NAME%5B73%5D=VBKD-KDGRP&CONTEXT-VALUE%5B73%5D=&CONTEXT-NAME%5B74%5D=VBKD-KURSK&CONTEXT-VALUE%5B74%5D=&CONTEXT-NAME%5B75%5D=VBKD-INCO1&CONTEXT-VALUE%5B75%5D=&CONTEXT-NAME%5B76%5D=VBKD-INCO2&CONTEXT-VALUE%5B76%5D=&CONTEXT-NAME%5B77%5D=VBKD-KONDA&CONTEXT-VALUE%5B77%5D=&CONTEXT-NAME%5B78%5D=VBKD-PLTYP&CONTEXT-VALUE%5B78%5D=&CONTEXT-NAME%5B79%5D=VBKD-KURSK_DAT&CONTEXT-VALUE%5B79%5D=&CONTEXT-NAME%5B80%5D=VBKD-J_1AREGIO&CONTEXT-VALUE%5B80%5D=&CONTEXT-NAME%5B81%5D=VBPA_AG-KUNNR&CONTEXT-VALUE%5B81%5D=70066006%0D%0A%3Cinput+type%3D&CONTEXT-VALUE%5B82%5D=US&CONTEXT-NAME%5B83%5D=VBPA_WE-KUNNR&CONTEXT-VALUE%5B83%5D=70066006&CONTEXT-NAME%5B84%5D=VBPA_WE-LAND1&CONTEXT-VALUE%5B84%5D=US&DATE_FORMAT=MM%2Fdd%2Fyyyy&DECIMAL_SEPARATOR=&GROUPING_SEPARATOR=&CFG-KBNAME%5B1%5D=CSENDMILL&CFG-ROOT_ID%5B1%5D=1&CFG-SCE%5B1%5D=&CFG_POSEX%5B1%5D=0&CFG-KBBUILD%5B1%5D=CONFIGAIR&CFG-CFGINFO%5B1%5D=&behavior.display=T&CFG-CONSISTENT%5B1%5D=T&CFG-COMPLETE%5B1%5D=T&INS-INST_ID%5B1%5D=1&INS-OBJ_KEY%5B1%5D=CSSCDRILL&INS-OBJ_TXT%5B1%5D=Custom+Solutions+Endmill&INS-OBJ_TYPE%5B1%5D=MARA&INS-CLASS_TYPE%5B1%5D=300&INS-CONSISTENT%5B1%5D=T&INS-COMPLETE%5B1%5D=T&INS-QUANTITY_UNIT%5B1%5D=PC";
            // Empty, so no fixed text is set for the end of the URL.
            WebUrlEnd = String.Empty;
        }

        /// <summary>
        /// Extends the base default-parameter map with the caller's pairs.
        /// </summary>
        protected override void GetVcParamToDefaultValue()
        {
            // Base defaults are filled first, so the caller's pairs are added after them; the base
            // work is already done even when the null check below then throws.
            base.GetVcParamToDefaultValue();

            // Null is refused here rather than in the constructor, so a request built without
            // pairs fails only when its URL is requested.
            if (CustomToolConfigParameterValues == null)
                throw new InvalidOperationException("CustomToolConfigParameterValues cannot be null");

            foreach (var item in CustomToolConfigParameterValues)
            {
                // FirstString becomes the key and SecondString the value; for pairs ("A","1") and
                // ("B","2") the map gains A with 1 and B with 2 on top of the base entries.
                VcParmToDefaultValue.Add(item.FirstString, item.SecondString);
            }
        }

        /// <summary>
        /// Returns the complete configuration URL for this request.
        /// </summary>
        public override string GetCustomToolWebUrl()
        {
            // Must come before ConstructWebUrl so the map already holds both the base defaults and
            // the caller's pairs; every call of this method runs the filling again.
            GetVcParamToDefaultValue();
            return ConstructWebUrl();
        }
    }
}

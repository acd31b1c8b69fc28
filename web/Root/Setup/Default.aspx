<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Setup_Default" ValidateRequest="false" MasterPageFile="~/Root/Setup/1Column.master" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddLanguage" Src="~/Controls/ddLanguage.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddCultureLocalized" Src="~/Controls/ddCultureLocalized.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddSiteTemplate" Src="~/Controls/Site/ddSiteTemplate.ascx" %>
<%@ Register TagPrefix="uc" TagName="listConfigValues" Src="~/Root/Admin/Controls/listConfigValues.ascx" %>
<%@ Register TagPrefix="uc" TagName="passwordRootAdmin" Src="~/Root/Admin/Controls/passwordRootAdmin.ascx" %>
<%@ Register TagPrefix="uc" TagName="editRootSiteNodes" Src="~/Root/Setup/Controls/editRootSiteNodes.ascx" %>
<%@ Register TagPrefix="uc" TagName="editTextFile" Src="~/Root/Setup/Controls/editTextFile.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddClassifiedCategories" Src="~/Root/Setup/Controls/ddClassifiedCategories.ascx" %>
<%@ Register TagPrefix="uc" TagName="editXml" Src="~/Root/Setup/Controls/editXml.ascx" %>
<%@ Register TagPrefix="uc" TagName="editCustomFields" Src="~/Root/Setup/Controls/editCustomFields.ascx" %>
<%@ Register TagPrefix="uc" TagName="uploadFavicon" Src="~/Root/Setup/Controls/uploadFavicon.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="cphContent" runat="server">
    <uc:InlineMessage ID="InlineMessage1" runat="server" Type="Info" />
    <asp:Wizard ID="Wizard1" runat="server" DisplaySideBar="false" OnActiveStepChanged="Wizard1_ActiveStepChanged" OnFinishButtonClick="Wizard1_FinishButtonClick">
        <WizardSteps>
            <asp:WizardStep ID="stepMainSiteBasic" runat="server" Title="The portal">
                <h2>The portal</h2>
                <p><label>Language</label> <uc:ddLanguage ID="ddLanguage" runat="server" /></p>
                <p><label>Culture</label> <uc:ddCultureLocalized ID="ddCulture" runat="server" /></p>
                <p><label>Template of the portal</label> <uc:ddSiteTemplate ID="ddSiteTemplateRoot" runat="server" ShowRootTemplates="true" /></p>
                <p><label>Template of new sites</label> <uc:ddSiteTemplate ID="ddSiteTemplateSites" runat="server" /></p>
                <uc:listConfigValues ID="listConfigValuesMainSiteBasic" runat="server" KeyNameFilter="MediaLibrarian.RootSite." ValidateRequired="true" />
            </asp:WizardStep>
            <asp:WizardStep ID="stepMainSiteAdminPassword" runat="server" Title="Administrator">
                <h2>The password of the administrator <%= RootAdminUserName %></h2>
                <uc:passwordRootAdmin ID="PasswordRootAdmin1" runat="server" />
            </asp:WizardStep>
            <asp:WizardStep ID="stepSettings" runat="server" Title="Settings">
                <h2>Settings</h2>
                <uc:listConfigValues ID="listConfigValuesOnOff" runat="server" KeyNameFilter=".Enable" />
                <uc:listConfigValues ID="listConfigValuesComponents" runat="server" KeyNameFilter="MediaLibrarian.Subscriptions." OnItemDataBound="listConfigValuesComponents_ItemDataBound" />
                <uc:listConfigValues ID="listConfigValuesEmails" runat="server" KeyNameFilter="Email" />
                <uc:listConfigValues ID="listConfigValuesSmtp" runat="server" KeyNameFilter="MediaLibrarian.Smtp." />
            </asp:WizardStep>
            <asp:WizardStep ID="stepMainSiteTabs" runat="server" Title="Tabs">
                <h2>The portal's tabs</h2>
                <uc:editRootSiteNodes ID="EditRootSiteNodes1" runat="server" />
            </asp:WizardStep>
            <asp:WizardStep ID="stepHomePage" runat="server" Title="Home page">
                <h2>The portal's home page</h2>
                <p><label>Logo subtitle</label> <uc:editTextFile ID="editLogoSubtitle" runat="server" /></p>
                <p><label>Meta tags</label> <uc:editTextFile ID="editMetaTags" runat="server" /></p>
                <p><label>Title</label> <uc:editTextFile ID="editHomePageTitle" runat="server" /></p>
                <p><label>"Create your site" button</label> <uc:editTextFile ID="editCreateYourSiteButton" runat="server" /></p>
                <p><label>"Try the live demo" button</label> <uc:editTextFile ID="editTryLiveDemoButton" runat="server" /></p>
            </asp:WizardStep>
            <asp:WizardStep ID="stepClassifiedsCategories" runat="server" Title="Classifieds categories">
                <h2>Categories of the classifieds</h2>
                <asp:UpdatePanel ID="updpanelClassifieds" runat="server">
                    <ContentTemplate>
                        <uc:ddClassifiedCategories ID="ddClassifiedCategories1" runat="server" OnSelectedIndexChanged="ddClassifiedCategories1_SelectedIndexChanged" />
                        <uc:editXml ID="editXmlClassifieds" runat="server" />
                    </ContentTemplate>
                </asp:UpdatePanel>
            </asp:WizardStep>
            <asp:WizardStep ID="stepClassifiedsCustomFields" runat="server" Title="Classifieds fields">
                <h2>Custom fields of the classifieds</h2>
                <asp:UpdatePanel ID="updpanelClassifiedsCustomFields" runat="server">
                    <ContentTemplate>
                        <asp:Button ID="btnClassifiedsCustomFieldsPopulate" runat="server" Text="Start from the shipped fields" OnClick="btnClassifiedsCustomFieldsPopulate_Click" CausesValidation="false" />
                        <asp:Button ID="btnClassfiedsCustomFieldsClear" runat="server" Text="Clear" OnClick="btnClassfiedsCustomFieldsClear_Click" CausesValidation="false" />
                        <uc:editCustomFields ID="editClassifiedsCustomFields1" runat="server" />
                    </ContentTemplate>
                </asp:UpdatePanel>
            </asp:WizardStep>
            <asp:WizardStep ID="stepFavIcon" runat="server" Title="Icon" StepType="Finish">
                <h2>The portal's icon</h2>
                <uc:uploadFavicon ID="UploadFavicon1" runat="server" />
            </asp:WizardStep>
        </WizardSteps>
    </asp:Wizard>
</asp:Content>

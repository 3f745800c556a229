using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AutoMapper;
using Torvevik.Core.Mobile.Droid.Configuration;
using Spotter.Common.InspectionTree;
using Spotter.Mobile.Core.Extensions;
using Spotter.Mobile.Core.Features.Announcements;
using Spotter.Mobile.Core.Features.Categories;
using Spotter.Mobile.Core.Features.Components;
using Spotter.Mobile.Core.Features.Dashboard;
using Spotter.Mobile.Core.Features.Inspections;
using Spotter.Mobile.Core.Features.Inspections.Syncing;
using Spotter.Mobile.Core.Features.PEVaults;
using Spotter.Mobile.Core.PlatformServices;
using Spotter.Mobile.Droid.Adapters;
using Spotter.Mobile.Droid.Features.Questionnaire;
using InspectionState = Spotter.Common.Inspections.InspectionState;
using PEVaultDto = Spotter.Common.PEVaults.PEVaultDto;

namespace Spotter.Mobile.Droid.Features.Dashboard
{
    /// <summary>
    /// The signed-in user's inspections grouped by status, the templates of the chosen vault to
    /// start a new one from, the current announcement, and the way to settings and logout.
    /// </summary>
    [Activity(Label = "Dashboard")]
    public class DashboardActivity : BaseActivity
    {
        private TextView lblAnnouncement;
        private EditText txtSearch;
        private ExpandableListView lstInspections;
        private Spinner spinVaults;
        private ListView lstTemplates;
        private Button btnInspect;

        private List<PEVaultDto> vaults = new List<PEVaultDto>();
        private PEVaultDto vault;
        private List<InspectionTreeDto> templates = new List<InspectionTreeDto>();
        private InspectionTreeDto template;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_dashboard);

            lblAnnouncement = FindViewById<TextView>(Resource.Id.lblAnnouncement);
            txtSearch = FindViewById<EditText>(Resource.Id.txtSearch);
            lstInspections = FindViewById<ExpandableListView>(Resource.Id.lstInspections);
            spinVaults = FindViewById<Spinner>(Resource.Id.spinVaults);
            lstTemplates = FindViewById<ListView>(Resource.Id.lstTemplates);
            btnInspect = FindViewById<Button>(Resource.Id.btnInspect);

            FindViewById<Button>(Resource.Id.btnSearch).Click += (s, e) => LoadInspections();
            FindViewById<Button>(Resource.Id.btnSettings).Click += (s, e) => ShowModal(App.Resolve<SettingsFragment>());
            FindViewById<Button>(Resource.Id.btnLogout).Click += (s, e) => App.Logout();
            spinVaults.ItemSelected += (s, e) => VaultChosen(vaults[e.Position]);
            lstTemplates.ItemClick += (s, e) =>
            {
                template = templates[e.Position];
                btnInspect.Enabled = true;
            };
            btnInspect.Click += InspectClicked;

            // The messenger keeps subscriptions for good, so each handler acts only while this
            // dashboard is the one in front.
            Subscribe<InspectionNameSpecifiedMessage>(CreateInspection);
            Subscribe<OpenInspectionPdfMessage>(OpenPdf);
            Subscribe<OpenInspectionMessage>(OpenInspection);
        }

        protected override void Configure()
        {
            LoadAnnouncement();
            LoadVaults();
        }

        private async void LoadAnnouncement()
        {
            var announcements = new List<Announcement>();
            await Mediator.RequestAsync(new GetAnnouncementsQuery(), result => announcements = result);

            var current = announcements.FirstOrDefault();
            lblAnnouncement.Text = current?.Text;
            lblAnnouncement.Visibility = current == null ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Choosing a vault (the spinner picks the first) loads its templates and inspections; with
        /// no vaults both load for none.
        /// </summary>
        private async void LoadVaults()
        {
            await Mediator.RequestAsync(new GetPEVaultsQuery(), result => vaults = result);

            if (vaults.Any())
            {
                spinVaults.Adapter = new ArrayAdapter(this, Resource.Layout.spinner_item, vaults.Select(x => x.Name).ToList());
            }
            else
            {
                VaultChosen(null);
            }
        }

        private void VaultChosen(PEVaultDto chosen)
        {
            vault = chosen;
            LoadTemplates();
            LoadInspections();
        }

        private async void LoadTemplates()
        {
            template = null;
            btnInspect.Enabled = false;

            await Mediator.ExecuteAsync(new InspectionTreeCommand
            {
                DeviceKey = App.DeviceKey,
                PEVault_PEId = vault?.PEId,
                AutoSyncEnabled = StorageService.KeyIsTrue("AutoSyncEnabled")
            }, result => templates = result.Result);

            lstTemplates.Adapter = new ArrayAdapter(this, Resource.Layout.spinner_item, templates.Select(x => x.Name).ToList());
        }

        /// <summary>
        /// The local inspections of the chosen vault ("" for none) merged with the server's when
        /// online, grouped by status with every group open.
        /// </summary>
        private async void LoadInspections()
        {
            var vaultId = vault?.PEId.ToString() ?? "";
            var dateRange = Tuple.Create<DateTime?, DateTime?>(null, null);

            var viewModels = new List<InspectionViewModel>();
            await Mediator.RequestAsync(new GetDashboardLocalInspectionsQuery { SearchTerm = txtSearch.Text, PEVault_PEId = vaultId, DateRange = dateRange },
                result => viewModels = result);
            await Mediator.RequestAsync(new GetDashboardRemoteInspectionsQuery { LocalViewModels = viewModels, SearchTerm = txtSearch.Text, PEVault_PEId = vaultId, DateRange = dateRange },
                result => viewModels = result);

            var groups = new List<ListViewGroup<InspectionViewModel>>();
            await Mediator.RequestAsync(new GetInspectionViewModelGroupsQuery { ViewModels = viewModels }, result => groups = result);

            var adapter = new ExpandableListViewAdapter<InspectionViewModel, InspectionCellHeader, InspectionCell>(this, groups);
            adapter.ChildClick += InspectionClicked;
            lstInspections.SetAdapter(adapter);
            for (var i = 0; i < groups.Count; i++)
            {
                lstInspections.ExpandGroup(i);
            }
        }

        /// <summary>
        /// A submitted inspection offers its PDF; one in progress on this device opens.
        /// </summary>
        private void InspectionClicked(InspectionViewModel viewModel)
        {
            if (viewModel.Item.IsSubmitted)
            {
                var fragment = new CompletedInspectionFragment();
                fragment.Initialize(viewModel.Item);
                ShowModal(fragment);
            }
            else if (viewModel.Item.InspectionOnDevice)
            {
                OpenQuestionnaire(viewModel.Item);
            }
        }

        private void InspectClicked(object sender, EventArgs e)
        {
            var fragment = new SpecifyInspectionNameFragment();
            fragment.Initialize(template.Name);
            ShowModal(fragment);
        }

        /// <summary>
        /// Creates the local inspection from the chosen template as a new one: fresh ids, default
        /// answers and flags (SaveNewCategoryCommand), then stored and opened. Copies come with the
        /// inspection actions, which nothing offers yet.
        /// </summary>
        private async void CreateInspection(InspectionNameSpecifiedMessage message)
        {
            if (AppState.CurrentActivity != this || message.IsCopy)
            {
                return;
            }

            var inspection = Mapper.Map<Inspection>(template);
            inspection.Name = message.Name;
            inspection.LocalId = Guid.NewGuid().ToString();
            inspection.InspectionGuid = Guid.NewGuid().ToString();
            inspection.TemplateId = template.Id;
            inspection.CreationLocation = App.LocationManager.LatestLocation;
            inspection.State = InspectionState.New;
            inspection.InspectionOnDevice = true;
            inspection.Created = inspection.Modified = DateTime.UtcNow;
            inspection.ResetIds();

            foreach (var category in inspection.Categories)
            {
                await Mediator.ExecuteAsync(new SaveNewCategoryCommand(category) { ResetAnswers = true });
            }

            await Mediator.ExecuteAsync(new SaveInspectionCommand(inspection));

            OpenQuestionnaire(inspection);
        }

        /// <summary>
        /// Opens the stored report in a viewer, or queues its download; the dialog stays open, so
        /// PDF opens it once downloaded.
        /// </summary>
        private void OpenPdf(OpenInspectionPdfMessage message)
        {
            if (AppState.CurrentActivity != this)
            {
                return;
            }

            if (string.IsNullOrEmpty(message.Inspection.ReportPath))
            {
                App.Resolve<IInspectionSyncManager>().EnqueueReportDownload(message.Inspection);
            }
            else
            {
                var path = App.Resolve<IPublicFileStorageService>().GetFullPath(message.Inspection.ReportPath);
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.FromFile(new Java.IO.File(path))));
            }
        }

        private void OpenInspection(OpenInspectionMessage message)
        {
            if (AppState.CurrentActivity == this)
            {
                OpenQuestionnaire(message.Inspection);
            }
        }

        /// <summary>
        /// The questionnaire works on App.CurrentInspection.
        /// </summary>
        private void OpenQuestionnaire(Inspection inspection)
        {
            App.Logger.Track("Opening inspection", "Name", inspection.Name);
            App.CurrentInspection = inspection;
            LaunchIntent<QuestionnaireActivity>();
        }
    }
}

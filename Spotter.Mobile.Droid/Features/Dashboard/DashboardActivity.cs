using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AutoMapper;
using Torvevik.Core.Common.PubSub;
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
        private LinearLayout layoutSync;
        private TextView lblSync;
        private TextView lblSyncDetail;

        private List<PEVaultDto> vaults = new List<PEVaultDto>();
        private PEVaultDto vault;
        private List<InspectionTreeDto> templates = new List<InspectionTreeDto>();
        private InspectionTreeDto template;
        private InspectionViewModel picked;
        private string downloading;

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
            layoutSync = FindViewById<LinearLayout>(Resource.Id.layoutSync);
            lblSync = FindViewById<TextView>(Resource.Id.lblSync);
            lblSyncDetail = FindViewById<TextView>(Resource.Id.lblSyncDetail);

            FindViewById<Button>(Resource.Id.btnSearch).Click += (s, e) => LoadInspections();
            FindViewById<Button>(Resource.Id.btnSettings).Click += (s, e) => ShowModal(App.Resolve<SettingsFragment>());
            FindViewById<Button>(Resource.Id.btnLogout).Click += (s, e) => App.Logout();
            FindViewById<Button>(Resource.Id.btnSync).Click += SyncClicked;
            spinVaults.ItemSelected += (s, e) => VaultChosen(vaults[e.Position]);
            lstTemplates.ItemClick += (s, e) =>
            {
                template = templates[e.Position];
                btnInspect.Enabled = true;
            };
            btnInspect.Click += InspectClicked;
            FindViewById<Button>(Resource.Id.btnDiagnostics).Click += (s, e) => LaunchIntent<Diagnostics.DiagnosticsActivity>();
            ApplyTenantColors(FindViewById<View>(Resource.Id.layoutHeader), FindViewById<View>(Resource.Id.btnSync), btnInspect);
            CheckForUpdate();

            // The messenger keeps subscriptions for good, so each handler acts only while this
            // dashboard is the one in front.
            Subscribe<InspectionNameSpecifiedMessage>(CreateInspection);
            Subscribe<OpenInspectionPdfMessage>(OpenPdf);
            Subscribe<OpenInspectionMessage>(OpenInspection);
            Subscribe<SyncProgressMessage>(m => RunOnUiThread(() => ShowSyncProgress(m)));
            FindViewById<Button>(Resource.Id.btnActions).Click += (s, e) => App.Resolve<IMessenger>().Publish(new ShowInspectionActionsMessage(picked));
            Subscribe<ShowInspectionActionsMessage>(ShowActions);
            Subscribe<InspectionNameSpecifiedMessage>(CopyInspection);
            Subscribe<OpenRoutingInformationMessage>(ShowRoutingInformation);
            Subscribe<InspectionSyncCompleteMessage>(m => RunOnUiThread(() => OpenDownloaded(m)));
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
        /// Choosing a vault (the spinner picks the first) loads its templates and inspections. With
        /// no vaults (offline, or refused) the dashboard keeps those it has and the chosen vault, so
        /// this device's inspections stay listed; with none loaded yet both load for none.
        /// </summary>
        private async void LoadVaults()
        {
            var found = new List<PEVaultDto>();
            await Mediator.RequestAsync(new GetPEVaultsQuery(), result => found = result);

            if (found.Any())
            {
                vaults = found;
                spinVaults.Adapter = new ArrayAdapter(this, Resource.Layout.spinner_item, vaults.Select(x => x.Name).ToList());
            }
            else
            {
                VaultChosen(vault);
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
            adapter.ChildClick += RowPicked;
            lstInspections.SetAdapter(adapter);
            for (var i = 0; i < groups.Count; i++)
            {
                lstInspections.ExpandGroup(i);
            }
        }

        /// <summary>
        /// A submitted inspection offers its PDF; one in progress on this device opens; one in
        /// progress that only the server holds is downloaded, then opens.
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
            else
            {
                Download(viewModel.Item);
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
        /// answers and flags (SaveNewCategoryCommand), then stored and opened. Copies are made by
        /// CopyInspection.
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

        /// <summary>
        /// Syncs what waits, auto-sync on or off; offline, the count's query warns instead.
        /// </summary>
        private async void SyncClicked(object sender, EventArgs e)
        {
            var count = 0;
            await Mediator.RequestAsync(new GetNeedsSyncCountQuery { IsManualSync = true }, result => count = result);

            if (count > 0)
            {
                App.Resolve<IInspectionSyncManager>().EnqueueAll(true);
            }
        }

        /// <summary>
        /// What syncs and how far through the queue; when the queue runs dry the list is reloaded,
        /// so each inspection stands under its new state.
        /// </summary>
        private void ShowSyncProgress(SyncProgressMessage message)
        {
            if (AppState.CurrentActivity != this)
            {
                return;
            }

            if (message.InspectionSync == null)
            {
                if (layoutSync.Visibility == ViewStates.Visible)
                {
                    layoutSync.Visibility = ViewStates.Gone;
                    LoadInspections();
                }

                return;
            }

            layoutSync.Visibility = ViewStates.Visible;
            lblSync.Text = $"Syncing {message.InspectionSync.SyncingTitle}";
            lblSyncDetail.Text = $"{message.TotalProgress.SyncComplete} of {message.TotalProgress.SyncTotal} done";
        }

        /// <summary>
        /// Opens an inspection on this device; one only the server holds is downloaded first.
        /// </summary>
        private void OpenInspection(OpenInspectionMessage message)
        {
            if (AppState.CurrentActivity != this)
            {
                return;
            }

            if (message.Inspection.InspectionOnDevice)
            {
                OpenQuestionnaire(message.Inspection);
            }
            else
            {
                Download(message.Inspection);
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

        /// <summary>
        /// Once a sign-in opens the dashboard: an update the server offers for another version
        /// than this one is shown, forced or not.
        /// </summary>
        private async void CheckForUpdate()
        {
            var version = PackageManager.GetPackageInfo(PackageName, 0).VersionName;
            Core.Features.Updates.UpdateStatus status = null;
            await Mediator.ExecuteAsync(new Core.Features.Updates.ProcessUpdateCommand { CurrentVersion = version }, result => status = result.Result);

            if (status != null && status.UpdateAvailable)
            {
                var fragment = new Updates.UpdateFragment();
                fragment.Initialize(version, status);
                ShowModal(fragment);
            }
        }

        /// <summary>
        /// The picked row is the one Actions acts on.
        /// </summary>
        private void RowPicked(InspectionViewModel viewModel)
        {
            picked = viewModel;
            FindViewById<Button>(Resource.Id.btnActions).Enabled = true;
        }

        private void ShowActions(ShowInspectionActionsMessage message)
        {
            if (AppState.CurrentActivity != this || message.ViewModel == null)
            {
                return;
            }

            var inspection = message.ViewModel.Item;
            picked = message.ViewModel;
            var fragment = new InspectionActionsFragment();
            fragment.Initialize(inspection, () => AskCopyName(inspection), () => ConfirmDelete(inspection));
            ShowModal(fragment);
        }

        private void AskCopyName(Inspection inspection)
        {
            var fragment = new SpecifyInspectionNameFragment();
            fragment.Initialize(inspection.Name, isCopy: true);
            ShowModal(fragment);
        }

        /// <summary>
        /// Copies the picked inspection under the name given (CopyCompletedInspectionCommand, which
        /// refuses one whose template does not allow copies) and opens the copy.
        /// </summary>
        private async void CopyInspection(InspectionNameSpecifiedMessage message)
        {
            if (AppState.CurrentActivity != this || !message.IsCopy)
            {
                return;
            }

            Torvevik.Core.Common.Commands.CommandResultBase<Inspection> result = null;
            await Mediator.ExecuteAsync(new CopyCompletedInspectionCommand(picked.Item, message.Name), x => result = x);

            if (result.HasErrors)
            {
                AlertView.ShowError(result.Errors.First().ErrorMessage, "OK");
            }
            else
            {
                OpenQuestionnaire(result.Result);
            }
        }

        private void ConfirmDelete(Inspection inspection)
        {
            AlertView.ShowConfirm(inspection.GetDeleteMessage(), new Dictionary<string, Action>
            {
                { "Yes", () => Delete(inspection) }
            }, "Are You Sure?", "No");
        }

        /// <summary>
        /// Removes the inspection from the device with its media files and, when the server holds
        /// it (it has an Id), from the server too; the list is reloaded.
        /// </summary>
        private async void Delete(Inspection inspection)
        {
            await DeleteLocalInspection(inspection);

            if (inspection.Id != 0)
            {
                await Mediator.ExecuteAsync(new DeleteSyncedInspectionCommand { Id = inspection.Id });
            }

            picked = null;
            FindViewById<Button>(Resource.Id.btnActions).Enabled = false;
            LoadInspections();
        }

        private void ShowRoutingInformation(OpenRoutingInformationMessage message)
        {
            if (AppState.CurrentActivity == this)
            {
                var fragment = new RoutingInformationFragment();
                fragment.Initialize(message.Inspection);
                ShowModal(fragment);
            }
        }

        /// <summary>
        /// Queues the download of an inspection only the server holds; OpenDownloaded opens it.
        /// </summary>
        private void Download(Inspection inspection)
        {
            downloading = inspection.LocalId;
            App.Resolve<IInspectionSyncManager>().EnqueueDownload(inspection);
        }

        /// <summary>
        /// The inspection asked for, once downloaded with all its media, opens: editable in
        /// progress, read-only when submitted.
        /// </summary>
        private void OpenDownloaded(InspectionSyncCompleteMessage message)
        {
            var sync = message.InspectionSync;
            if (AppState.CurrentActivity != this || downloading == null || sync.SyncItem != SyncItem.Inspection || sync.SyncDirection != SyncDirection.Download || sync.Inspection?.LocalId != downloading)
            {
                return;
            }

            downloading = null;
            if (sync.Inspection.State != InspectionState.Downloading)
            {
                OpenQuestionnaire(sync.Inspection);
            }
        }
    }
}

/*
 * Holds what the results page shows: three observable lists of calculation, SIFL and Section 274
 * amounts, with a refresh flag and a current-year string. Setting any list also passes a fixed
 * number and the list's item count to DisplayAmount, and stores the returned string in the
 * matching HeightRequestCollection property. The constructor wires the receipt and refresh
 * commands, then starts a results update.
 */
using System.Collections.ObjectModel;
using ObleVel.Models;

namespace ObleVel.ViewModels
{
    /// <summary>
    /// Generated to navigate to results page, with a completed calculation
    /// </summary>
    public partial class CalculationsViewModel : BaseViewModel
    {
        // Creates buttons to update equipment cost on upload
        public Command UploadReceiptCommand { get; }
        public Command UpdateResults { get; }
        
        // Generates all results once navigated to
        public CalculationsViewModel()
        {
            // UploadReceiptAsync is async void, so the command starts the upload and returns
            // without waiting for it.
            UploadReceiptCommand = new Command(UploadReceiptAsync);
            UpdateResults = new Command(() =>
            {
                // IsRefreshing is raised to true before the update starts, so a view bound to it
                // sees the refresh begin.
                IsRefreshing = true;
                UpdateResultsAsync();
            });
            // A constructor cannot await, so the first update is started here and left running.
            UpdateResultsAsync();
        }

        // Upload a receipt
        async void UploadReceiptAsync() =>
        await CostService.Default.UploadReceipt();

        /// <summary>
        /// Backing fields for the bindable properties below; only the setters raise change events.
        /// </summary>
        bool isRefreshing;
        string currentYear;
        string heightRequestCollection1, heightRequestCollection2, heightRequestCollection3;
        ObservableCollection<CalculationResults> calculationResultsList;
        ObservableCollection<SIFLAmounts> siflResultsList;
        ObservableCollection<Section274Amount> section274ResultsList;

        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                // Setting the same value raises no event; for example, setting true twice notifies
                // only once.
                if (isRefreshing != value)
                {
                    isRefreshing = value;
                    OnPropertyChanged();
                }
            }
        }

        public string CurrentYear
        {
            get => currentYear;
            set
            {
                if (currentYear != value)
                {
                    currentYear = value;
                    OnPropertyChanged();
                }
            }
        }

        public string HeightRequestCollection1
        {
            get => heightRequestCollection1;
            set
            {
                if (heightRequestCollection1 != value)
                {
                    heightRequestCollection1 = value;
                    OnPropertyChanged();
                }
            }
        }

        public string HeightRequestCollection2
        {
            get => heightRequestCollection2;
            set
            {
                if (heightRequestCollection2 != value)
                {
                    heightRequestCollection2 = value;
                    OnPropertyChanged();
                }
            }
        }

        public string HeightRequestCollection3
        {
            get => heightRequestCollection3;
            set
            {
                if (heightRequestCollection3 != value)
                {
                    heightRequestCollection3 = value;
                    OnPropertyChanged();
                }
            }
        }

        public ObservableCollection<CalculationResults> CalculationResultsList
        {
            get => calculationResultsList;
            set
            {
                calculationResultsList = value;
                // The field is assigned first so Count reads the new list; three items gives
                // DisplayAmount(64.5, 3). There is no equality check, so assigning the same list
                // still notifies.
                HeightRequestCollection1 = DisplayAmount(64.5, CalculationResultsList.Count);

                OnPropertyChanged();
            }
        }

        public ObservableCollection<SIFLAmounts> SIFLResultsList
        {
            get => siflResultsList;
            set
            {
                siflResultsList = value;
                // Same pattern with 95 as the fixed number, feeding HeightRequestCollection2.
                HeightRequestCollection2 = DisplayAmount(95, SIFLResultsList.Count);

                OnPropertyChanged();
            }
        }

        public ObservableCollection<Section274Amount> Section274ResultsList
        {
            get => section274ResultsList;
            set
            {
                section274ResultsList = value;
                // Same pattern with 81.5, feeding HeightRequestCollection3 before this property's
                // own change event.
                HeightRequestCollection3 = DisplayAmount(81.5, Section274ResultsList.Count);

                OnPropertyChanged();
            }
        }
    }
}

/*
 * Maps a print queue status to a user-facing error message read from the WPF application's
 * resources. States treated as no error return an empty string. Four resource keys are used: a
 * not-available message, a paper message, a toner message and a general problem message. The
 * general problem message also covers every value no case lists.
 */
using System.Windows;
using System.Printing;
using MivoNo.UserControls.WPF.Print.Enumerations;

namespace MivoNo.UserControls.WPF.Print.Exception_Handling
{
    internal static class ExceptionHandler
    {
        /// <summary>
        /// Each lookup goes through Application.Current.FindResource, which throws if the key is
        /// not found. All four keys must therefore exist in the application's resources wherever
        /// this method runs.
        /// </summary>
        public static string GetLocalizedPrintQueueStatusMessage(PrintQueueStatus PrintStatus)
        {
            // Starts empty, so statuses whose case is a bare break return string.Empty.
            string printQueueStatus = string.Empty;

            // PrintQueueStatus is a flags enumeration. A combined value such as PaperJam together
            // with Paused matches no single case and falls through to the default.
            switch (PrintStatus)
            {
                // Busy, Error, IOActive, Initializing, ManualFeed, NotAvailable, Offline,
                // OutOfMemory and Paused all share ERR_PrinterNotAvailable.
                case PrintQueueStatus.Busy:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterNotAvailable").ToString();
                    break;
                case PrintQueueStatus.DoorOpen:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterProblem").ToString();
                    break;
                case PrintQueueStatus.Error:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterNotAvailable").ToString();
                    break;
                case PrintQueueStatus.IOActive:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterNotAvailable").ToString();
                    break;
                case PrintQueueStatus.Initializing:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterNotAvailable").ToString();
                    break;
                case PrintQueueStatus.ManualFeed:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterNotAvailable").ToString();
                    break;
                // NoToner is the only status mapped to this key, and the key string must match the
                // resource name exactly.
                case PrintQueueStatus.NoToner:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterTonnerProblem").ToString();
                    break;
                // None means no status flags are set, so the result stays empty.
                case PrintQueueStatus.None:
                    break;
                case PrintQueueStatus.NotAvailable:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterNotAvailable").ToString();
                    break;
                case PrintQueueStatus.Offline:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterNotAvailable").ToString();
                    break;
                case PrintQueueStatus.OutOfMemory:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterNotAvailable").ToString();
                    break;
                case PrintQueueStatus.OutputBinFull:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterProblem").ToString();
                    break;
                case PrintQueueStatus.PagePunt:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterProblem").ToString();
                    break;
                case PrintQueueStatus.PaperJam:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterPaperProblem").ToString();
                    break;
                case PrintQueueStatus.PaperOut:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterPaperProblem").ToString();
                    break;
                case PrintQueueStatus.PaperProblem:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterPaperProblem").ToString();
                    break;
                case PrintQueueStatus.Paused:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterNotAvailable").ToString();
                    break;
                case PrintQueueStatus.PendingDeletion:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterProblem").ToString();
                    break;
                // PowerSave, Printing, Processing, TonerLow, Waiting and WarmingUp also leave the
                // result empty and are not reported as errors.
                case PrintQueueStatus.PowerSave:
                    break;
                case PrintQueueStatus.Printing:
                    break;
                case PrintQueueStatus.Processing:
                    break;
                case PrintQueueStatus.ServerUnknown:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterProblem").ToString();
                    break;
                case PrintQueueStatus.TonerLow:
                    break;
                case PrintQueueStatus.UserIntervention:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterProblem").ToString();
                    break;
                case PrintQueueStatus.Waiting:
                    break;
                case PrintQueueStatus.WarmingUp:
                    break;
                // Catches every value not listed, including flag combinations, so an unrecognised
                // status never yields an empty string.
                default:
                    printQueueStatus = Application.Current.FindResource("ERR_PrinterProblem").ToString();
                    break;
            }

            return printQueueStatus;
        }
    }
}

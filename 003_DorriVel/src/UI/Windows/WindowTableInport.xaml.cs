using System.Collections.Generic;
using System.Data.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;

using DorriVel.Core.Handlers;

namespace DorriVel.UI.Windows
{
    /// <summary>
    /// Interaction logic for WindowTableInport.xaml
    /// </summary>
    public partial class WindowTableInport : System.Windows.Window
    {
        // External Event
        private ExternalEvent _externalEvent;

        private Autodesk.Revit.UI.ExternalCommandData _commandData;

        private Autodesk.Revit.DB.Document doc;

        // Метод для установки ExternalEvent из обработчика
        public void SetExternalEvent(ExternalEvent externalEvent)
        {
            _externalEvent = externalEvent;
        }

        public WindowTableInport(Autodesk.Revit.UI.ExternalCommandData commandData)
        {
            InitializeComponent();
            _commandData = commandData;

            Top = 100;
            Left = 100;

            // Получаем Document из статического поля или из commandData.Application
            doc = DorriVel.Core.Commands.ExportCommand.doc;
            // The static document from the export command takes priority, and the active UI
            // document is only a fallback. With no open document, doc stays null.
            if (doc == null && commandData != null)
            {
                var uiDoc = commandData.Application.ActiveUIDocument;
                doc = uiDoc?.Document;
            }

            // Загружаем скрытые списки спецификаций сразу при открытии окна
            LoadAllSchedules();
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Создаем диалоговое окно для выбора файла
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            // The default extension is appended when a typed name has none.
            openFileDialog.DefaultExt = ".xlsx"; // Устанавливаем расширение по умолчанию
            openFileDialog.Filter = "Excel Files (*.xlsx)|*.xlsx|All Files (*.*)|*.*"; // Фильтр файлов

            // Показываем диалоговое окно
            bool? result = openFileDialog.ShowDialog();

            // Если пользователь выбрал файл, продолжаем
            if (result == true)
            {
                string filePath = openFileDialog.FileName; // Получаем путь к выбранному файлу

                // Отображаем путь в поле
                txtFileName.Text = filePath;

                // Создаем COM-объект для работы с Excel
                Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();

                Microsoft.Office.Interop.Excel.Workbook wb = excelApp.Workbooks.Open(filePath);
                Microsoft.Office.Interop.Excel.Worksheet sheetInfo = wb.ActiveSheet;
                _ = sheetInfo.UsedRange;

                // Список именованных диапазонов в файле
                List<string> rangeNames = new List<string>();
                // wb.Names returns workbook names, and sheet-scoped names come back prefixed with
                // their sheet, for example "Sheet1!Data". Excel tables (ListObjects) are not part
                // of this collection.
                foreach (Microsoft.Office.Interop.Excel.Name name in wb.Names)
                {
                    rangeNames.Add(name.Name);
                }

                // A new list replaces the source on every pick, so an empty list clears the
                // previous entries.
                listboxNameTable.ItemsSource = rangeNames;
                
                // Показываем блок выбора таблиц, если есть таблицы
                if (rangeNames.Count > 0)
                {
                    // FindName returns null when no element has this name, and the "as" cast gives
                    // null for a non-GroupBox, so both cases leave visibility unchanged.
                    var grpBox = this.FindName("groupBoxTableSelection") as GroupBox;
                    if (grpBox != null)
                    {
                        grpBox.Visibility = Visibility.Visible;
                    }
                    // Увеличиваем высоту окна для отображения новых элементов
                    this.Height = 700;
                    this.MinHeight = 500;
                    
                    // Инициализируем счетчик выбранных таблиц
                    UpdateSelectionCount();
                    
                    // Добавляем обработчик изменения выбора
                    listboxNameTable.SelectionChanged += ListboxNameTable_SelectionChanged;
                }
                else
                {
                    // Скрываем блок выбора, если таблиц нет
                    var grpBox = this.FindName("groupBoxTableSelection") as GroupBox;
                    if (grpBox != null)
                    {
                        grpBox.Visibility = Visibility.Collapsed;
                    }
                    // Возвращаем стандартную высоту окна
                    this.Height = 650;
                    this.MinHeight = 300;
                }
                
                // Закрываем Excel
                wb.Close();
                excelApp.Quit();

                // Освобождаем COM-объекты
                Marshal.ReleaseComObject(excelApp);
            }
        }

        /// <summary>
        /// Hands the workbook, the selected named tables and the document's schedule names to the
        /// import handler and raises its event; with no table selected it does nothing.
        /// </summary>
        private void ButtonImport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (listboxNameTable.SelectedItems.Count == 0)
                return;
            ExcelImportHandler.FilePath = txtFileName.Text;
            ExcelImportHandler.TableNames = new List<string>();
            foreach (string name in listboxNameTable.SelectedItems)
                ExcelImportHandler.TableNames.Add(name);
            ExcelImportHandler.ScheduleNames = _scheduleNames;
            _externalEvent.Raise();
        }
    }
}

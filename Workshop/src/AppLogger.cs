/*
 * Holds the status-to-color and status-to-icon lookups, a logger that writes messages to a text
 * box, a status bar label and a rolling set of log files, and a data holder for a driver card
 * report. AppLogger keeps all its state in static fields, so the constructor's controls are shared
 * by every later static call to ToFile. The log file is picked once (the newest file under the
 * size limit is reused, otherwise a new one is created) and is rotated before a write once it
 * grows past 10 MB. File access runs under one lock object, while text box and status label
 * updates are sent to their UI threads through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient; 
using System.IO;
using System.Windows.Forms;
using Work_INI;
using System.Data.SQLite;

namespace Workshop
{
    /// <summary>
    /// Maps status strings from the card and activity views to display colors and glyphs.
    /// </summary>
    public static class StatusColors
    {
        // Статусы карт
        public static System.Drawing.Color GetCardStatusColor(string status)
        {
            // Matching is exact and case-sensitive, so "inserted" or a null status falls through
            // to the default gray.
            switch (status)
            {
                case "Inserted":
                    return System.Drawing.Color.FromArgb(0, 128, 0); // Зеленый
                case "Not Inserted":
                    return System.Drawing.Color.FromArgb(220, 53, 69); // Красный
                default:
                    return System.Drawing.Color.Gray;
            }
        }
        
        // Статусы активности водителя
        public static System.Drawing.Color GetActivityColor(string activity)
        {
            // An explicit "Unknown" gets Gray, while any other unlisted or null value gets
            // DarkGray, so the two cases stay visually distinct.
            switch (activity)
            {
                case "Rest":
                    return System.Drawing.Color.FromArgb(0, 123, 255); // Синий
                case "Available":
                    return System.Drawing.Color.FromArgb(255, 193, 7); // Желтый
                case "Work":
                    return System.Drawing.Color.FromArgb(40, 167, 69); // Зеленый
                case "Driving":
                    return System.Drawing.Color.FromArgb(23, 162, 184); // Голубой
                case "Unknown":
                    return System.Drawing.Color.Gray;
                default:
                    return System.Drawing.Color.DarkGray;
            }
        }
        
        // Иконки для статусов
        public static string GetStatusIcon(string status)
        {
            // One lookup serves both card states and activity states; "Unknown" has no case here
            // and shows the circle.
            switch (status)
            {
                case "Inserted":
                    return "✓"; // Галочка
                case "Not Inserted":
                    return "✗"; // Крестик
                case "Active":
                    return "▶"; // Стрелка
                case "Inactive":
                    return "⏸"; // Пауза
                case "Rest":
                    return "🛏"; // Кровать
                case "Work":
                    return "⚒"; // Инструменты
                case "Driving":
                    return "🚗"; // Машина
                case "Available":
                    return "⏳"; // Часы
                default:
                    return "○"; // Круг
            }
        }
    }
    
    /// <summary>
    /// The instance exists only so the constructor can register the UI controls; everything else is
    /// static and can be called without an instance.
    /// </summary>
    public class AppLogger
    {
        /// <summary>
        /// Set by the constructor or by the first ToFile call, so the log path and file are
        /// resolved only once.
        /// </summary>
        private static bool isInitialized = false;
        /// <summary>
        /// Static, so constructing a second AppLogger replaces the controls that every ToFile call
        /// writes to.
        /// </summary>
        private static TextBox textBox;
        private static StatusStrip statusStrip;
        private static ToolStripStatusLabel toolStripStatusLabel;

        // Путь к текущему файлу лога
        private static string logFilePath;

        // Максимальный размер файла в байтах (10 МБ)
        private const long MAX_FILE_SIZE = 10 * 1024 * 1024;

        // Префикс имени файла
        private const string LOG_FILE_PREFIX = "WorkshopService";

        // Объект для блокировки при записи в файл (потокобезопасность)
        private static readonly object lockObject = new object();

        // Флаг для отслеживания первого сообщения в файле
        private static bool isFirstLog = true;

        // Путь к папке с логами
        private static string logsDirectory;

        /// <summary>
        /// Resolves the Logs folder, picks the log file and clears both controls before marking the
        /// logger initialized.
        /// </summary>
        public AppLogger(TextBox textBox, StatusStrip statusStrip, ToolStripStatusLabel toolStripStatusLabel)
        {
            AppLogger.textBox = textBox;
            AppLogger.statusStrip = statusStrip;
            AppLogger.toolStripStatusLabel = toolStripStatusLabel;

            // Инициализируем путь
            InitializeLogPath();

            // Пытаемся найти последний файл лога (с актуальным размером)
            FindOrCreateLogFile();

            // Инициализируем UI компоненты
            if (textBox != null)
            {
                // Invoke runs the clear on the thread that owns the control.
                textBox.Invoke((MethodInvoker)delegate {
                    textBox.Text = "";
                });
            }

            if (statusStrip != null)
            {
                // Null is checked only on statusStrip, so toolStripStatusLabel is expected to be
                // set whenever statusStrip is.
                statusStrip.Invoke((MethodInvoker)delegate {
                    toolStripStatusLabel.Text = "";
                });
            }

            // Later ToFile calls see this flag and skip the lazy path setup.
            isInitialized = true;
        }

        /// <summary>
        /// Поиск существующего файла лога или создание нового
        /// </summary>
        private static void FindOrCreateLogFile()
        {
            // Any failure while scanning, including a missing or unreadable folder, falls through
            // to creating a fresh file in the catch block.
            try
            {
                // Ищем все файлы лога
                string[] logFiles = Directory.GetFiles(logsDirectory, LOG_FILE_PREFIX + "_*.log");

                if (logFiles.Length > 0)
                {
                    // Находим самый свежий файл по времени изменения
                    FileInfo latestFile = null;
                    foreach (string file in logFiles)
                    {
                        FileInfo fileInfo = new FileInfo(file);
                        // The newest file is chosen by last write time, not by the timestamp in
                        // its name.
                        if (latestFile == null || fileInfo.LastWriteTime > latestFile.LastWriteTime)
                        {
                            latestFile = fileInfo;
                        }
                    }

                    // Если самый свежий файл не превышает лимит, используем его
                    if (latestFile != null && latestFile.Length < MAX_FILE_SIZE)
                    {
                        // The file is reused only when strictly smaller than MAX_FILE_SIZE (10 *
                        // 1024 * 1024 = 10485760 bytes).
                        logFilePath = latestFile.FullName;
                        Console.WriteLine($"Продолжаем запись в существующий файл: {logFilePath}");
                        Console.WriteLine($"Размер файла: {latestFile.Length} байт");

                        // A reused file gets a session separator before the first message of this
                        // run.
                        isFirstLog = true;
                        return;
                    }
                }

                // Если не нашли подходящий файл, создаем новый
                CreateNewLogFile();
                // A fresh file already starts with its header, so no separator is added.
                isFirstLog = false;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Ошибка поиска файла лога: {ex.Message}");
                // Even if this creation also fails, logFilePath may stay null, which ToFile checks
                // before writing.
                CreateNewLogFile();
                isFirstLog = false;
            }
        }

        /// <summary>
        /// Создание нового файла лога
        /// </summary>
        private static void CreateNewLogFile()
        {
            try
            {
                // Генерируем уникальный идентификатор по дате и времени
                string timestamp = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");

                // Формируем имя файла с уникальным ID
                string fileName = $"{LOG_FILE_PREFIX}_{timestamp}.log";
                // The name has one-second resolution, for example
                // WorkshopService_2024-01-31_14-05-09.log, and matches the WorkshopService_*.log
                // search pattern.
                logFilePath = Path.Combine(logsDirectory, fileName);

                // Создаем пустой файл
                File.WriteAllText(logFilePath, string.Empty);
                Console.WriteLine($"Создан новый файл лога: {logFilePath}");

                // Добавляем заголовок в новый файл
                string header = $"=== Лог приложения Workshop Service ==={Environment.NewLine}";
                header += $"Дата создания: {DateTime.Now:yyyy-MM-dd HH:mm:ss}{Environment.NewLine}";
                header += $"========================================{Environment.NewLine}{Environment.NewLine}";

                // WriteAllText overwrites the file, so the header replaces the empty content
                // written above.
                File.WriteAllText(logFilePath, header);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Ошибка создания файла лога: {ex.Message}");
            }
        }

        /// <summary>
        /// Проверка размера текущего файла и создание нового при необходимости
        /// </summary>
        private static void CheckAndCreateNewFileIfNeeded()
        {
            // Uses the same lock as the write path in ToFile, so rotation and appends do not
            // interleave.
            lock (lockObject)
            {
                try
                {
                    if (File.Exists(logFilePath))
                    {
                        FileInfo fileInfo = new FileInfo(logFilePath);
                        // Rotation needs the size to be strictly greater than the limit; a file of
                        // exactly 10485760 bytes is still written to here, though
                        // FindOrCreateLogFile would not reuse it at startup.
                        if (fileInfo.Length > MAX_FILE_SIZE)
                        {
                            Console.WriteLine($"Файл превысил максимальный размер ({MAX_FILE_SIZE} байт). Создаем новый файл.");
                            // isFirstLog is left unchanged here; the new file's header precedes
                            // the next message.
                            CreateNewLogFile();                           
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Ошибка при проверке размера файла: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Инициализация пути к папке с логами
        /// </summary>
        private static void InitializeLogPath()
        {
            // If the Logs folder cannot be created, logs go straight into the application folder.
            try
            {
                // Получаем папку, где расположено приложение
                logsDirectory = Path.Combine(Application.StartupPath, "Logs");              

                // Создаем папку, если её нет
                if (!Directory.Exists(logsDirectory))
                {
                    Directory.CreateDirectory(logsDirectory);
                    Console.WriteLine($"Папка Logs создана: {logsDirectory}");
                }
                else
                {
                    Console.WriteLine($"Папка Logs уже существует: {logsDirectory}");
                }
            }
            catch (Exception ex)
            {
                // В случае ошибки, используем папку с приложением
                logsDirectory = Application.StartupPath;
                // The fallback path is used without checking that it is writable; later write
                // failures are caught in ToFile.
                Console.WriteLine($"Ошибка создания папки Logs: {ex.Message}");
                Console.WriteLine($"Используем путь: {logsDirectory}");
            }
        }

        /// <summary>
        /// Основной метод записи лога в разные источники
        /// </summary>
        public static void ToFile(bool TotextBox, bool TotoolStripStatusLabel, bool ToFile, string Text)
        {
            // Every step is inside one try block, so a failure in the UI or file output is
            // reported to the console and never thrown to the caller.
            try
            {
                // Ленивая инициализация пути и файла
                if (!isInitialized)
                {
                    // Lets ToFile work even if the constructor was never called; the UI outputs
                    // then stay off because the control fields are null.
                    InitializeLogPath();
                    FindOrCreateLogFile();
                    isInitialized = true;
                }

                // Проверяем, не нужно ли создать новый файл
                if (ToFile)
                {
                    // Rotation is checked before the UI updates, so the message lands in the new
                    // file when the old one has passed the limit.
                    CheckAndCreateNewFileIfNeeded();
                }

                // 1. Вывод в TextBox
                if (textBox != null)
                {
                    // IsHandleCreated is required because Invoke needs a window handle; before the
                    // form is shown, text box output is skipped.
                    if (TotextBox && !textBox.IsDisposed && textBox.IsHandleCreated)
                    {
                        textBox.Invoke((MethodInvoker)delegate 
                        {
                            textBox.AppendText(Text + Environment.NewLine);
                        });
                    }
                }

                // 2. Вывод в StatusStrip
                if (statusStrip != null && toolStripStatusLabel != null)
                {
                    // Only disposal is checked here, not the status strip's handle.
                    if (TotoolStripStatusLabel && !statusStrip.IsDisposed && !toolStripStatusLabel.IsDisposed)
                    {
                        // Invoke waits for the UI thread, so a call from a worker thread blocks
                        // until the label is updated.
                        statusStrip.Invoke((MethodInvoker)delegate
                        {
                            toolStripStatusLabel.Text = Text;
                        });
                    }
                }

                // 3. Запись в файл
                if (ToFile)
                {
                    // Проверяем, что путь к файлу установлен
                    if (string.IsNullOrEmpty(logFilePath))
                    {
                        // Recovers when the earlier file creation failed and left no path.
                        InitializeLogPath();
                        CreateNewLogFile();
                    }

                    // The separator and the message are written under one lock so two threads
                    // cannot split them.
                    lock (lockObject)
                    {
                        // Добавляем разделитель между сессиями только если это первый лог в файле и файл не пустой
                        if (isFirstLog && File.Exists(logFilePath) && new FileInfo(logFilePath).Length > 100) // Не считаем пустым если > 100 байт
                        {
                            // Added only once per run and only to a reused file over 100 bytes; a
                            // fresh file has isFirstLog false and gets no separator.
                            using (StreamWriter sw = File.AppendText(logFilePath))
                            {
                                sw.Write($"{Environment.NewLine}=== Новая сессия: {DateTime.Now:yyyy-MM-dd HH:mm:ss} ==={Environment.NewLine}{Environment.NewLine}");
                            }
                            // Cleared so later messages of this run go in without a separator.
                            isFirstLog = false;
                        }

                        // Записываем сообщение
                        using (StreamWriter sw = File.AppendText(logFilePath))
                        {
                            // Each message opens and closes the file, so the text is on disk once
                            // the call returns.
                            sw.Write(Text + Environment.NewLine);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // В случае ошибки записи, выводим в консоль
                Console.WriteLine($"Ошибка записи в лог: {ex.Message}");
            }
        }

        /// <summary>
        /// Получить путь к текущему файлу лога
        /// </summary>
        public static string GetCurrentLogFilePath()
        {
            // Returns null until a path has been resolved by the constructor or a ToFile call.
            return logFilePath;
        }

        /// <summary>
        /// Удалить старые файлы лога (старше указанного количества дней)
        /// </summary>
        /// <param name="daysToKeep">Количество дней хранения логов</param>
        public static void CleanupOldLogs(int daysToKeep)
        {
            // Works only on files that match the log name pattern; other files in the folder are
            // never touched.
            try
            {
                // Before any initialization logsDirectory is null, Directory.Exists returns false
                // and nothing is deleted.
                if (Directory.Exists(logsDirectory))
                {
                    string[] logFiles = Directory.GetFiles(logsDirectory, $"{LOG_FILE_PREFIX}_*.log");
                    // With daysToKeep = 7 the cutoff is now minus seven days, so a file last
                    // written eight days ago is deleted; 0 or a negative value moves the cutoff to
                    // now or later and can delete every log file, including the current one.
                    DateTime cutoffDate = DateTime.Now.AddDays(-daysToKeep);

                    foreach (string file in logFiles)
                    {
                        FileInfo fileInfo = new FileInfo(file);
                        // Age is judged by last write time, so a file reused for appending keeps
                        // getting younger.
                        if (fileInfo.LastWriteTime < cutoffDate)
                        {
                            fileInfo.Delete();
                            Console.WriteLine($"Удален старый файл лога: {file}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Ошибка очистки старых логов: {ex.Message}");
            }
        }
    }
    /// <summary>
    /// Collects one driver card's identity, counters, detail lists and totals for a report.
    /// </summary>
    public class DriverCardReportData
    {        
        // Идентификация карты
        public string CardNumber { get; set; }
        public string DriverFirstName { get; set; }
        public string DriverSurname { get; set; }
        public string IssuingAuthorityName { get; set; }
        public DateTime BirthDate { get; set; }
        public DateTime ExpiryDate { get; set; }
        public DateTime LastCardDownload { get; set; }
        public string LastCardDownloadString { get; set; }
        public string DrivingLicenceNumber { get; set; }
        public string DrivingLicenceIssuingAuthority { get; set; }
        public string DrivingLicenceIssuingNation { get; set; }

        /// <summary>
        /// Surname X and first name Y give "X Y", a surname alone gives "X", a first name alone
        /// gives "Y", and neither gives the "Не указано" placeholder.
        /// </summary>
        public string DriverFullName =>
            !string.IsNullOrEmpty(DriverSurname) && !string.IsNullOrEmpty(DriverFirstName)
                ? $"{DriverSurname} {DriverFirstName}"
                : !string.IsNullOrEmpty(DriverSurname)
                    ? DriverSurname
                    : !string.IsNullOrEmpty(DriverFirstName)
                        ? DriverFirstName
                        : "Не указано";
        
        // Статистика
        public int TotalEvents { get; set; }
        /// <summary>
        /// These counters are set separately and are not derived from the lengths of the lists
        /// below.
        /// </summary>
        public int TotalFaults { get; set; }
        public int TotalVehiclesUsed { get; set; }
        public int TotalActivityRecords { get; set; }
        public int TotalActivityChanges { get; set; }

        // Данные событий
        public List<EventData> Events { get; set; }
        
        // Данные неисправностей
        public List<FaultData> Faults { get; set; }
        
        // Данные транспорта
        public List<VehicleUsedData> Vehicles { get; set; }
                
        // Данные активности водителя
        public List<DriverActivityData> Activities { get; set; }
        
        // Данные мест
        public List<PlaceData> Places { get; set; }
        
        // История изменений активности
        public List<ActivityChangeData> ActivityChanges { get; set; }
        
        // Время данных
        public DateTime DataStartDate { get; set; }
        public DateTime DataEndDate { get; set; }
        
        // Суммарная информация
        public int TotalDrivingHours { get; set; }
        public int TotalRestHours { get; set; }
        public int TotalDistanceKm { get; set; }

        /// <summary>
        /// All lists start empty rather than null, so report code can iterate or add without null
        /// checks.
        /// </summary>
        public DriverCardReportData()
        {
            Events = new List<EventData>();
            Faults = new List<FaultData>();
            Vehicles = new List<VehicleUsedData>();
            Activities = new List<DriverActivityData>();
            Places = new List<PlaceData>();
            ActivityChanges = new List<ActivityChangeData>();
            // DateTime.MinValue marks a date that was never read from the card.
            BirthDate = DateTime.MinValue;        // инициализация
            ExpiryDate = DateTime.MinValue;       // инициализация
            LastCardDownload = DateTime.MinValue; // инициализация
            // Placeholder text is used so a missing value prints as readable text instead of an
            // empty field.
            LastCardDownloadString = "не указана";
            DrivingLicenceNumber = "не указан";
            DrivingLicenceIssuingAuthority = "не указан";
            DrivingLicenceIssuingNation = "не указана";
        }
    }
}

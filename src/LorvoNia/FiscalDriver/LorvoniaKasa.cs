using System;
using System.Runtime.InteropServices;
using Serilog;

namespace LorvoNia.FiscalDriver
{
    [ProgId("Lorvonia.Kasa")]
    [Guid("6CB6A3BD-E02C-46F9-A758-F67DA5CBDB1E")]
    [ComVisible(true)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class LorvoniaKasa : ApplicationBase, Lorvonia.Common.ILorvoniaKasa
    {
        public LorvoniaKasa()
        {
            Log.Information("ProgId \"Lorvonia.Kasa\"");
        }

        /// <summary>
        /// Ініціалізувати завиток як локальний касир.
        /// </summary>
        /// <param name="openShift">Відкрити зміну після ініціалізації драйвера</param>
        /// <returns>true - завиток ініціалізовано; false – виникла помилка.</returns>
        public bool Init(bool openShift)
        {
            Log.Debug($"Calling method [{nameof(Init)}({openShift})]");
            if (openShift)
            {
                return OpenShift();
            }
            else return true;
        }

        /// <summary>
        /// Ініціалізувати завиток як локальний касир.
        /// </summary>
        /// <param name="openShift">Відкрити зміну після ініціалізації драйвера</param>
        /// <returns>true - завиток ініціалізовано; false – виникла помилка.</returns>
        public bool InitWithPort(bool openShift, string port)
        {
            FindInstances();
            InitFromCustomPort(port);
            Log.Debug($"Calling method [{nameof(Init)}({openShift})]");
            if (openShift)
            {
                return OpenShift();
            }
            else return true;
        }

        /// <summary>
        /// Ініціалізувати завиток як локальний касир, пройти аутентифікацію.
        /// </summary>
        /// <param name="openShift">Відкрити зміну після ініціалізації драйвера</param>
        /// <returns>true - завиток ініціалізовано; false – виникла помилка.</returns>
        public bool AuthWithPort(bool openShift, string port)
        {
            Log.Debug($"{nameof(AuthWithPort)}");
            FindInstances();
            InitFromCustomPort(port);
            Authenticate();
            Log.Debug($"Calling method [{nameof(Init)}({openShift})]");
            if (openShift)
            {
                return OpenShift();
            }
            else return true;
        }

        /// <summary>
        /// Встановлення параметрів принтеру.
        /// Дана функція встановлює глобальні параметри друку для всіх чеків.
        /// Параметри зберігаються між запусками програми.
        /// </summary>
        /// <param name="type">Назва драйверу принтера що буде встановлений.</param>
        /// <param name="name">Назва принтера.</param>
        /// <param name="qrScale">
        /// Якщо цей параметр вказано, то він визначає форматування для друку QR-коду. 
        /// Дійсний тільки для ESC-POS принтерів.
        /// </param>
        /// <returns>true - параметри принтера успішно встановлено; false – виникла помилка</returns>
        public bool SetPrinter(string type, string name, object qrScale = default)
        {
            Log.Debug($"Calling method [{nameof(SetPrinter)}({type}, {name}, {qrScale})]");
            return SetupPrinter(type, name, qrScale);
        }

        /// <summary>
        /// Видалення параметрів принтеру.
        /// Дана функція видаляє глобальні параметри друку для всіх чеків.
        /// Параметри зберігаються між запусками програми.
        /// </summary>
        /// <returns>
        /// true - параметри принтера успішно видалено; false – виникла помилка
        /// </returns>
        public bool RemovePrinter()
        {
            return DeletePrinter();
        }

        /// <summary>
        /// Останнє повідомлення про помилку
        /// </summary>
        public int LastError
        {
            get
            {
                var result = (string.IsNullOrEmpty(lastErrorText)) ? 0 : 1;
                Log.Debug($"Get prop [{nameof(LastError)}], value=[{result}]");
                return result;
            }
        }

        /// <summary>
        /// Текст останнього повідомлення про помилку
        /// </summary>
        public string LastErrorText
        {
            get
            {
                var result = lastErrorText;
                Log.Debug($"Get prop [{nameof(LastErrorText)}], value=[{result}]");
                return result;
            }
        }
    }
}

/*
 * Starts a bundled Python program from the executable's own folder, running main.py under the
 * embedded pythonw.exe in "runtime" with no console window. It first checks that both files exist
 * and shows an error box if either is missing. It then builds an environment that points Python
 * and Qt only at the bundled copies. Any exception during setup or launch is shown as a message
 * box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        try
        {
            // Removes any trailing separator so that root is passed to the working directory and
            // environment values without one.
            var root = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(
                Path.DirectorySeparatorChar
            );
            var runtime = Path.Combine(root, "runtime");
            var python = Path.Combine(runtime, "pythonw.exe");
            var main = Path.Combine(root, "main.py");
            if (!File.Exists(python) || !File.Exists(main))
            {
                MessageBox.Show(
                    "O pacote portátil está incompleto. Extraia novamente o pacote oficial desta versão.",
                    "Não Me Troco",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
                return;
            }

            var startInfo = new ProcessStartInfo();
            startInfo.FileName = python;
            // Quotes the script path so a folder containing spaces still reaches Python as a
            // single argument.
            startInfo.Arguments = "\"" + main + "\"";
            startInfo.WorkingDirectory = root;
            // EnvironmentVariables only take effect on the child process when UseShellExecute is
            // false.
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.EnvironmentVariables["NAO_ME_TROCO_PORTABLE_RUNTIME"] = "1";
            startInfo.EnvironmentVariables["NAO_ME_TROCO_PRODUCT_PORTABLE"] = "1";
            startInfo.EnvironmentVariables["NAO_ME_TROCO_ROOT"] = root;
            // Together with PYTHONPATH and PYTHONNOUSERSITE, this makes the interpreter load its
            // library from the bundle and ignore per-user site-packages.
            startInfo.EnvironmentVariables["PYTHONHOME"] = runtime;
            startInfo.EnvironmentVariables["PYTHONPATH"] = root;
            startInfo.EnvironmentVariables["PYTHONNOUSERSITE"] = "1";
            startInfo.EnvironmentVariables["QT_PLUGIN_PATH"] = Path.Combine(
                runtime,
                "Lib",
                "site-packages",
                "PySide6",
                "plugins"
            );
            startInfo.EnvironmentVariables["QT_QPA_PLATFORM_PLUGIN_PATH"] = Path.Combine(
                runtime,
                "Lib",
                "site-packages",
                "PySide6",
                "plugins",
                "platforms"
            );
            var systemRoot = Environment.GetEnvironmentVariable("SystemRoot") ?? "C:\\Windows";
            // Replaces PATH instead of extending it, so DLL lookup covers only the runtime, its
            // DLLs folder, PySide6 and System32.
            startInfo.EnvironmentVariables["PATH"] =
                runtime
                + ";"
                + Path.Combine(runtime, "DLLs")
                + ";"
                + Path.Combine(runtime, "Lib", "site-packages", "PySide6")
                + ";"
                + Path.Combine(systemRoot, "System32");

            // The launcher does not wait for the child process and returns right after starting
            // it.
            Process.Start(startInfo);
        }
        catch
        {
            MessageBox.Show(
                "Não foi possível abrir o pacote portátil. Nenhum dado foi apagado. Extraia novamente o pacote oficial desta versão.",
                "Não Me Troco",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error
            );
        }
    }
}

# Stand-in for the portable package's Python application: prints what the launcher handed it.
import os
import sys

print("argv:", sys.argv)
print("cwd:", os.getcwd())
for name in ("NAO_ME_TROCO_PORTABLE_RUNTIME", "NAO_ME_TROCO_PRODUCT_PORTABLE", "NAO_ME_TROCO_ROOT",
             "PYTHONHOME", "PYTHONPATH", "PYTHONNOUSERSITE", "QT_PLUGIN_PATH",
             "QT_QPA_PLATFORM_PLUGIN_PATH", "PATH"):
    print(name + "=" + os.environ.get(name, ""))

#!/bin/sh
# Stand-in for the ValidateXRechnungSilent.cmd script (config, invoice, report folder: writes the report XML into the folder); the work is done by validate.py beside it.
exec python3 "$(dirname "$0")/validate.py" silent "$@"

#!/bin/sh
# Stand-in for the ValidateXRechnung.cmd script (config, invoice: shows the validation report as an HTML page); the work is done by validate.py beside it.
exec python3 "$(dirname "$0")/validate.py" report "$@"

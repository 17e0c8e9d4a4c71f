#!/bin/sh
# Stand-in for the ViewXRechnung.cmd script (invoice: shows the invoice's text as an HTML page); the work is done by validate.py beside it.
exec python3 "$(dirname "$0")/validate.py" view "$@"

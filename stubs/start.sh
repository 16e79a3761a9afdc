#!/usr/bin/env bash
# Stand-in for the handheld: fills in the device's environment where it is unset (WAP4_OEMINFO,
# WAP4_DIR, MONO_REGISTRY_PATH, MONO_IOMAP), gives it a silent speaker (stubs/alsa.conf), seeds a
# new device registry with the RFID driver's and the barcode driver's keys, and runs HF Demo or the
# HF Keyboard Wedge.
set -eu
root=$(cd "$(dirname "$0")/.." && pwd)
case "${1:-}" in
    demo) exe="$root/001_HFDemo/bin/Debug/net48/HF_Demo.exe" ;;
    wedge) exe="$root/002_HFWedge/bin/Debug/net48/HF_Wedge.exe" ;;
    *) echo "usage: stubs/start.sh demo|wedge" >&2; exit 2 ;;
esac
export WAP4_OEMINFO="${WAP4_OEMINFO-WAP4 7528}"
export WAP4_DIR="${WAP4_DIR:-$HOME/.wap4}"
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$WAP4_DIR/registry}"
export MONO_IOMAP=all
export ALSA_CONFIG_PATH="$root/stubs/alsa.conf"
mkdir -p "$WAP4_DIR/StartUp"

# seed KEY NAME:TYPE:VALUE...: a registry key in Mono's layout, on a device whose registry is new.
seed() {
    local dir="$MONO_REGISTRY_PATH/LocalMachine/$(echo "$1" | tr 'A-Z\\' 'a-z/')"
    shift
    mkdir -p "$dir"
    {
        echo "<values>"
        for value in "$@"; do
            IFS=: read -r name type text <<< "$value"
            echo "<value name=\"$name\" type=\"$type\">$text</value>"
        done
        echo "</values>"
    } > "$dir/values.xml"
}
if [ ! -d "$MONO_REGISTRY_PATH/LocalMachine" ]; then
    seed 'SOFTWARE\PsionTeklogix\RFIDDevice' Module:string:HF-M1 DllVersion:string:1.0.0 ComPort:int:5
    seed 'SOFTWARE\PsionMiritix\RFIDDevice' Module:string:HF-M1 DllVersion:string:1.0.0
    seed 'Drivers\BuiltIn\BarCodeReader\Settings' Triggers:int:7936
fi

exec mono "$exe"

#!/usr/bin/env bash
# Installs the Debian packages the program and the tests need, when missing: Mono with
# Windows Forms, libgdiplus, Xvfb (with xauth for xvfb-run), Python 3 for the chain stand-in
# and a font with Chinese characters for the UI.
set -euo pipefail
missing=()
for package in mono-devel libgdiplus xvfb xauth python3 fonts-droid-fallback; do
    dpkg -s "$package" >/dev/null 2>&1 || missing+=("$package")
done
if [ "${#missing[@]}" -gt 0 ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends "${missing[@]}"
fi

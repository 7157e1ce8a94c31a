#!/bin/sh
# Stand-in for the Windows XP host state that updater reads, written into Mono's machine registry
# (MONO_REGISTRY_PATH, else /etc/mono/registry): Internet Explorer 6's version and the HotFix key
# with one hotfix installed. Mono's own registry calls fold key names to lower case; Windows keeps
# the case an installer gives, so the hotfix's key is made here as a folder with its case kept.
store="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/microsoft"
mkdir -p "$store/internet explorer" "$store/windows nt/currentversion/hotfix/KB2347290-v2"
echo '<values><value name="Version" type="string">6.0.2900.5512</value></values>' > "$store/internet explorer/values.xml"
